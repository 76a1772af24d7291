using System.Collections.Generic;
using System.Drawing;

namespace TorteDex.SensorExplorer.Model
{
    /// <summary>
    /// A connected sensor: its device, its data streams and its properties. Raises "Name",
    /// "Image" and "UiProperties".
    /// </summary>
    public class Sensor : NotifyingObject
    {
        private readonly List<DataStream> _dataStreams = new List<DataStream>();

        public Sensor(string name, object lowLevelAccess)
        {
            Name = name;
            LowLevelAccess = lowLevelAccess;
        }

        public string Name { get; private set; }

        public Image Image { get; private set; }

        /// <summary>
        /// The device driver behind the sensor.
        /// </summary>
        public object LowLevelAccess { get; private set; }

        public object UiProperties { get; set; }

        public IList<DataStream> DataStreams
        {
            get { return _dataStreams; }
        }
    }
}
