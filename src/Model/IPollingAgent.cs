using System.ComponentModel;

namespace TorteDex.SensorExplorer.Model
{
    /// <summary>
    /// An agent that polls a sensor. Raises "IsPolling".
    /// </summary>
    public interface IPollingAgent : INotifyPropertyChanged
    {
        string Name { get; }

        bool IsPolling { get; }
    }
}
