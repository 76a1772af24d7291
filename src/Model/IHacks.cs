using System.Collections.Generic;

namespace TorteDex.SensorExplorer.Model
{
    /// <summary>
    /// Device-specific extras: the polling agents a sensor offers.
    /// </summary>
    public interface IHacks
    {
        bool SupportsPollingAgents(Sensor sensor);

        Sensor GetAssociatedSensorForPollingAgent(IPollingAgent pollingAgent);

        IDictionary<string, int> GetAvailablePollingAgents(Sensor sensor);
    }

    /// <summary>
    /// No sensor of the program offers polling agents.
    /// </summary>
    public class Hacks : IHacks
    {
        public bool SupportsPollingAgents(Sensor sensor)
        {
            return false;
        }

        public Sensor GetAssociatedSensorForPollingAgent(IPollingAgent pollingAgent)
        {
            return null;
        }

        public IDictionary<string, int> GetAvailablePollingAgents(Sensor sensor)
        {
            return new Dictionary<string, int>();
        }
    }
}
