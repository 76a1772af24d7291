/*
 * Holds the program's live data streams and data modes, and owns the element repository, which is
 * created with a reference back to this system. New data set names are checked against the
 * repository's data set list. DataMode and IsLiveDataPaused raise a change only when the value
 * actually differs.
 */
using System.Collections.ObjectModel;
using System.Linq;
using TorteDex.SensorExplorer.Model.ProgramSystem;

namespace TorteDex.SensorExplorer.Model.Data
{
    public class DataSystem : NotifyingObject, IDataSystem
    {
        private readonly ObservableCollection<DataStream> _dataStreams = new ObservableCollection<DataStream>();
        private readonly ElementRepository _elementRepository;
        private DataMode _dataMode;

        public DataSystem()
        {
            _elementRepository = new ElementRepository(this);
        }

        /// <summary>
        /// The element repository that holds the data sets this system checks names against.
        /// </summary>
        public ElementRepository ElementRepository
        {
            get { return _elementRepository; }
        }

        public ObservableCollection<DataStream> DataStreams
        {
            get { return _dataStreams; }
        }
        private bool _isLiveDataPaused;

        public DataMode DataMode
        {
            get { return _dataMode; }
            set
            {
                if (_dataMode == value) return;
                _dataMode = value;
                OnPropertyChanged("DataMode");
            }
        }

        public bool IsLiveDataPaused
        {
            get { return _isLiveDataPaused; }
            set
            {
                if (_isLiveDataPaused == value) return;
                _isLiveDataPaused = value;
                OnPropertyChanged("IsLiveDataPaused");
            }
        }

        public DataStreamExtraInformation RetrieveDataStreamExtraInformation(DataStream dataStream)
        {
            return null;
        }

        /// <summary>
        /// A valid name is not empty and no other data set has it.
        /// </summary>
        public bool IsDataSetRenameValid(IDataSet dataSet, string newName)
        {
            // Empty or whitespace-only names fail. Passing the set being renamed excludes it from
            // the check, so keeping its own name is valid. Passing null checks against every set:
            // if "DataSet 1" exists, null with "DataSet 1" is invalid, but that same set with
            // "DataSet 1" is valid.
            return !string.IsNullOrWhiteSpace(newName)
                   && !_elementRepository.RetrieveElementList(Common.DataSetTypeId).Cast<IDataSet>()
                                         .Any(ds => ds != dataSet && ds.Name == newName);
        }
    }
}
