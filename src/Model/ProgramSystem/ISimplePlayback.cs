using System.ComponentModel;
using TorteDex.SensorExplorer.Model.Data;

namespace TorteDex.SensorExplorer.Model.ProgramSystem
{
    /// <summary>
    /// Plays a loaded data set back. Raises "LoadedPlaybackData" and "State".
    /// </summary>
    public interface ISimplePlayback : INotifyPropertyChanged
    {
        IDataSet LoadedPlaybackData { get; }

        PlaybackState State { get; }
    }
}
