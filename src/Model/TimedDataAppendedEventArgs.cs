using System;

namespace TorteDex.SensorExplorer.Model
{
    /// <summary>
    /// New values and their times, in the same order.
    /// </summary>
    public class TimedDataAppendedEventArgs : EventArgs
    {
        public TimedDataAppendedEventArgs(DateTime[] xValues, object[] yValues)
        {
            XValues = xValues;
            YValues = yValues;
        }

        public DateTime[] XValues { get; private set; }

        public object[] YValues { get; private set; }
    }
}
