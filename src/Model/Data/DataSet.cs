/*
 * Holds a recorded set of streams. Duration and RecordCount are computed from all streams' times
 * on every read, while StartTime is set from outside and raises a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorteDex.SensorExplorer.Model.Data
{
    /// <summary>
    /// A data set: recorded streams, each keeping its values with their times.
    /// </summary>
    public class DataSet : NotifyingObject, IDataSet
    {
        private readonly List<DataStream> _dataStreams = new List<DataStream>();
        private string _name;
        private DateTime _startTime;

        public DataSet(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set
            {
                _startTime = value;
                OnPropertyChanged("StartTime");
            }
        }

        public TimeSpan Duration
        {
            get
            {
                var times = _dataStreams.SelectMany(ds => ds.Times).ToList();
                // This is the span from the earliest to the latest time over all streams. Values
                // at 10:00:00.0 and 10:00:05.5 give 5.5 s, and an empty set gives zero.
                return times.Count == 0 ? TimeSpan.Zero : times.Max() - times.Min();
            }
        }

        public int RecordCount
        {
            // Counts values, not streams: two streams of 100 values each give 200.
            get { return _dataStreams.Sum(ds => ds.Times.Count); }
        }

        public IEnumerable<DataStream> DataStreams
        {
            get { return _dataStreams; }
        }

        public void AddDataStream(DataStream dataStream)
        {
            _dataStreams.Add(dataStream);
        }
    }
}
