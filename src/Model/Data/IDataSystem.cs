using System.Collections.ObjectModel;
using System.ComponentModel;
using TorteDex.SensorExplorer.Model.ProgramSystem;

namespace TorteDex.SensorExplorer.Model.Data
{
    /// <summary>
    /// All data streams, the live or playback mode, and the pause of live data. Raises
    /// "DataMode" and "IsLiveDataPaused" on the UI thread.
    /// </summary>
    public interface IDataSystem : INotifyPropertyChanged
    {
        ObservableCollection<DataStream> DataStreams { get; }

        DataMode DataMode { get; }

        bool IsLiveDataPaused { get; }

        DataStreamExtraInformation RetrieveDataStreamExtraInformation(DataStream dataStream);

        bool IsDataSetRenameValid(IDataSet dataSet, string newName);
    }
}
