using TorteDex.SensorExplorer.Model.ProgramSystem;

namespace TorteDex.SensorExplorer.Model.Data
{
    public class DataLogger : NotifyingObject, IDataLogger
    {
        public IDataSet CurrentRecordingSession { get; private set; }

        public DataLoggingMode CurrentMode { get; private set; }
    }
}
