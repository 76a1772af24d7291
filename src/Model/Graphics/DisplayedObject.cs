namespace TorteDex.SensorExplorer.Model.Graphics
{
    /// <summary>
    /// The object the 3D views draw for a sensor.
    /// </summary>
    public enum DisplayedObject
    {
        Vn100Rugged,
        Vn100DevelopmentBoard,
        TorteDexCube
    }

    /// <summary>
    /// Where the express card sits on the drawn object.
    /// </summary>
    public enum ExpressCardLocation
    {
        Left,
        Right
    }

    public enum ProjectionType
    {
        Perspective,
        Orthographic
    }

    /// <summary>
    /// The graphs of the selected sensor that the View menu opens and closes.
    /// </summary>
    public enum DynamicGraphType
    {
        Attitude,
        Position,
        Acceleration,
        AngularRate,
        Magnetic
    }
}
