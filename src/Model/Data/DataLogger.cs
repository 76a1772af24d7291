/*
 * Records sensor data into a data set. StartRecording creates a uniquely named session and follows
 * each existing stream that has a sensor source, and any such stream added later. Each batch a
 * followed stream raises is appended to that stream's recorded copy in the session. StopRecording
 * removes every subscription, sets the set's start time to its earliest value and adds the set to
 * the repository. A second start while recording does nothing, and so does a stop while stopped.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using TorteDex.SensorExplorer.Model.ProgramSystem;
using TorteDex.SensorExplorer.Model.Systems;

namespace TorteDex.SensorExplorer.Model.Data
{
    /// <summary>
    /// Records every value of every connected sensor's streams into a data set; when recording
    /// stops, the data set becomes an element of the repository.
    /// </summary>
    public class DataLogger : NotifyingObject, IDataLogger
    {
        private readonly DataSystem _dataSystem;
        private readonly SensorSystem _sensorSystem;
        /// <summary>
        /// Maps each followed live stream to its recorded copy; the copy stays null until the
        /// stream's first batch arrives.
        /// </summary>
        private readonly Dictionary<DataStream, DataStream> _recordedStreams = new Dictionary<DataStream, DataStream>();
        private DataSet _session;

        public DataLogger(DataSystem dataSystem, SensorSystem sensorSystem)
        {
            _dataSystem = dataSystem;
            _sensorSystem = sensorSystem;
        }

        public IDataSet CurrentRecordingSession
        {
            get { return _session; }
        }

        public DataLoggingMode CurrentMode { get; private set; }

        public void StartRecording()
        {
            if (_session != null) return;
            _session = new DataSet(NewDataSetName());
            foreach (var dataStream in _dataSystem.DataStreams)
            {
                Follow(dataStream);
            }
            _dataSystem.DataStreams.CollectionChanged += DataStreamsCollectionChanged;
            CurrentMode = DataLoggingMode.Recording;
            OnPropertyChanged("CurrentRecordingSession");
            OnPropertyChanged("CurrentMode");
        }

        /// <summary>
        /// Ends the recording; the data set starts at its first recorded time.
        /// </summary>
        public IDataSet StopRecording()
        {
            var dataSet = _session;
            if (dataSet == null) return null;
            _dataSystem.DataStreams.CollectionChanged -= DataStreamsCollectionChanged;
            foreach (var dataStream in _recordedStreams.Keys)
            {
                dataStream.TimedDataAppended -= RecordValues;
            }
            _recordedStreams.Clear();
            _session = null;
            CurrentMode = DataLoggingMode.Stopped;
            OnPropertyChanged("CurrentRecordingSession");
            OnPropertyChanged("CurrentMode");
            var times = dataSet.DataStreams.SelectMany(ds => ds.Times).ToList();
            // With no recorded values, the set starts at the moment recording stopped.
            dataSet.StartTime = times.Count > 0 ? times.Min() : DateTime.Now;
            _dataSystem.ElementRepository.AddElement(Common.DataSetTypeId, dataSet);
            return dataSet;
        }

        private void DataStreamsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removals and resets carry no new items, so streams already followed stay followed
            // until recording stops.
            if (e.NewItems == null) return;
            foreach (DataStream dataStream in e.NewItems)
            {
                Follow(dataStream);
            }
        }

        private void Follow(DataStream dataStream)
        {
            // Only streams with a sensor source are recorded. A stream is followed at most once,
            // so adding it twice does not double its values.
            if (_sensorSystem.GetAssociatedSensorSource(dataStream) == null || _recordedStreams.ContainsKey(dataStream)) return;
            _recordedStreams.Add(dataStream, null);
            dataStream.TimedDataAppended += RecordValues;
        }

        /// <summary>
        /// A stream gets its recorded copy with its first value.
        /// </summary>
        private void RecordValues(object sender, TimedDataAppendedEventArgs e)
        {
            var source = (DataStream)sender;
            var recorded = _recordedStreams[source];
            if (recorded == null)
            {
                // The copy is created lazily, so a stream that never produces a value adds no
                // empty stream to the set. Being recorded, the copy keeps every value appended to
                // it.
                recorded = new DataStream(source.Name, source.Type, source.Units, source.SourceId, true);
                _recordedStreams[source] = recorded;
                _session.AddDataStream(recorded);
            }
            for (var i = 0; i < e.XValues.Length; i++)
            {
                recorded.Append(e.XValues[i], e.YValues[i]);
            }
        }

        private string NewDataSetName()
        {
            // Finds the lowest unused number: with "DataSet 1" and "DataSet 3" taken it returns
            // "DataSet 2". Passing null checks the name against every existing set.
            var number = 1;
            while (!_dataSystem.IsDataSetRenameValid(null, "DataSet " + number))
            {
                number++;
            }
            return "DataSet " + number;
        }
    }
}
