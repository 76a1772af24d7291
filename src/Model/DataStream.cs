using System;
using System.Collections.Generic;

namespace TorteDex.SensorExplorer.Model
{
    /// <summary>
    /// A stream of timestamped values of one Type, from a sensor or a data set. A recorded stream
    /// keeps its values.
    /// </summary>
    public class DataStream
    {
        private readonly List<DateTime> _times = new List<DateTime>();
        private readonly List<object> _values = new List<object>();

        public DataStream(string name, Type type, string units, string sourceId, bool isRecorded = false)
        {
            Name = name;
            Type = type;
            Units = units;
            SourceId = sourceId;
            IsRecorded = isRecorded;
        }

        /// <summary>
        /// Raised with each batch of new values.
        /// </summary>
        public event EventHandler<TimedDataAppendedEventArgs> TimedDataAppended;

        public string Name { get; private set; }

        public Type Type { get; private set; }

        public string Units { get; private set; }

        public string SourceId { get; private set; }

        public bool IsRecorded { get; private set; }

        public IList<DateTime> Times
        {
            get { return _times; }
        }

        public IList<object> Values
        {
            get { return _values; }
        }

        /// <summary>
        /// The newest value, or null before the first.
        /// </summary>
        public object LastValue { get; private set; }

        public void Append(DateTime time, object value)
        {
            if (IsRecorded)
            {
                _times.Add(time);
                _values.Add(value);
            }
            Play(time, value);
        }

        /// <summary>
        /// Hands a value to the stream's listeners without keeping it: a recorded value played
        /// back.
        /// </summary>
        public void Play(DateTime time, object value)
        {
            LastValue = value;
            var handler = TimedDataAppended;
            if (handler != null)
            {
                handler(this, new TimedDataAppendedEventArgs(new[] { time }, new[] { value }));
            }
        }
    }
}
