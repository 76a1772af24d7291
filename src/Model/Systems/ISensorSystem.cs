using System;
using System.Collections.Generic;

namespace TorteDex.SensorExplorer.Model.Systems
{
    /// <summary>
    /// The connected sensors and what can be done with them.
    /// </summary>
    public interface ISensorSystem
    {
        /// <summary>
        /// The commands the sensor's device offers, by name; each handler sends its command.
        /// </summary>
        IDictionary<string, EventHandler> GetCommonCommandsForDevice(Sensor sensor);

        /// <summary>
        /// The sensor a stream belongs to, or null.
        /// </summary>
        Sensor GetAssociatedSensorSource(DataStream dataStream);
    }
}
