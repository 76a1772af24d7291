using System.ComponentModel;
using TorteDex.SensorExplorer.Model.Data;

namespace TorteDex.SensorExplorer.Model.ProgramSystem
{
    /// <summary>
    /// Records the live data into data sets. Raises "CurrentRecordingSession" and "CurrentMode".
    /// </summary>
    public interface IDataLogger : INotifyPropertyChanged
    {
        /// <summary>
        /// The data set being recorded, or null when not recording.
        /// </summary>
        IDataSet CurrentRecordingSession { get; }

        DataLoggingMode CurrentMode { get; }
    }
}
