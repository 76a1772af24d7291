using System;
using System.Drawing;
using System.Linq;

namespace TorteDex.SensorExplorer.Model.Graphing
{
    /// <summary>
    /// A plot follows a data stream, or one component of its values, and raises
    /// TimedDataAppended with each batch of new values. Raises "Name" and "Color".
    /// </summary>
    public class Plot : NotifyingObject
    {
        private readonly DataStreamProperty _property;
        private string _name;
        private Color _color;

        public Plot(string name, Color color, Axis xAxis, Axis yAxis, DataStream dataStream, string propertyName = null)
        {
            _name = name;
            _color = color;
            XAxis = xAxis;
            YAxis = yAxis;
            DataStream = dataStream;
            if (propertyName != null)
            {
                _property = new DataStreamProperty(dataStream, propertyName);
            }
            dataStream.TimedDataAppended += DataStreamTimedDataAppended;
        }

        public event EventHandler<TimedDataAppendedEventArgs> TimedDataAppended;

        public DataStream DataStream { get; private set; }

        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; OnPropertyChanged("Color"); }
        }

        public Axis XAxis { get; private set; }

        public Axis YAxis { get; private set; }

        /// <summary>
        /// Stops following the stream.
        /// </summary>
        public void Detach()
        {
            DataStream.TimedDataAppended -= DataStreamTimedDataAppended;
        }

        /// <summary>
        /// Shows values of the stream, such as those a data set recorded.
        /// </summary>
        public void Show(DateTime[] times, object[] values)
        {
            var handler = TimedDataAppended;
            if (handler == null) return;
            handler(this, new TimedDataAppendedEventArgs(times, _property == null ? values : values.Select(_property.GetValue).ToArray()));
        }

        private void DataStreamTimedDataAppended(object sender, TimedDataAppendedEventArgs e)
        {
            Show(e.XValues, e.YValues);
        }
    }
}
