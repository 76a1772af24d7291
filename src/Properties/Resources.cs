/*
 * Gives the views typed access to images embedded in this assembly. Every image property reads
 * through one ResourceManager that is created on first use and then shared, looks the image up by
 * its name, and casts the stored object to Image on each read.
 */
namespace TorteDex.SensorExplorer.Views.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the images in Resources.resx (written by hand in the shape of a generated resource class).
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Stays null until the ResourceManager getter first runs, so no resources are loaded
        /// before an image is asked for.
        /// </summary>
        private static ResourceManager _resourceManager;

        private static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    // The base name must match the full name of the embedded resources, namespace
                    // plus "Resources", or lookups throw MissingManifestResourceException.
                    _resourceManager = new ResourceManager("TorteDex.SensorExplorer.Views.Properties.Resources", typeof(Resources).Assembly);
                }
                return _resourceManager;
            }
        }

        internal static Image ClockPause
        {
            // A name not present in the resources makes GetObject return null, so the property
            // yields null.
            get { return (Image)ResourceManager.GetObject("ClockPause"); }
        }

        internal static Image ClockPlay
        {
            get { return (Image)ResourceManager.GetObject("ClockPlay"); }
        }

        internal static Image Play
        {
            get { return (Image)ResourceManager.GetObject("Play"); }
        }

        internal static Image Record
        {
            get { return (Image)ResourceManager.GetObject("Record"); }
        }

        internal static Image Star
        {
            get { return (Image)ResourceManager.GetObject("Star"); }
        }

        internal static Image StarWithA
        {
            get { return (Image)ResourceManager.GetObject("StarWithA"); }
        }

        internal static Image Stop
        {
            get { return (Image)ResourceManager.GetObject("Stop"); }
        }
    }
}
