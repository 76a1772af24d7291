// Stand-in for the Microsoft.Xna.Framework.Graphics types that MultiSensorGraphicsView declares as
// fields but never uses. This nested namespace also makes the product's
// `using Microsoft.Xna.Framework;` resolve, so that namespace needs no type of its own.
namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Only a field type in MultiSensorGraphicsView; it is never created.
    /// </summary>
    public class SpriteBatch
    {
    }

    /// <summary>
    /// Only a field type in MultiSensorGraphicsView; it is never created.
    /// </summary>
    public class Texture2D
    {
    }
}
