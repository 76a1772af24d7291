using TorteDex.SensorExplorer.Model.ProgramSystem;

namespace TorteDex.SensorExplorer.Model.Data
{
    public class SimplePlayback : NotifyingObject, ISimplePlayback
    {
        public IDataSet LoadedPlaybackData { get; private set; }

        public PlaybackState State { get; private set; }
    }
}
