/*
 * Declares an internal contract that turns a drawing image into an integer.
 */
namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    using System.Drawing;

    internal interface IHostHelper
    {
        /// <summary>
        /// What the returned integer means is set by each implementation.
        /// </summary>
        int RegisterImageOrGetExisting(Image image);
    }
}
