using System;
using System.Collections.Generic;

namespace TorteDex.Devices
{
    /// <summary>
    /// The values of one async output line (see <see cref="VnDevice"/> for the keys and units).
    /// </summary>
    public class VnAsyncDataEventArgs : EventArgs
    {
        public VnAsyncDataEventArgs(DateTime time, IDictionary<string, double[]> values)
        {
            Time = time;
            Values = values;
        }

        /// <summary>
        /// When the line was received (local time).
        /// </summary>
        public DateTime Time { get; private set; }

        public IDictionary<string, double[]> Values { get; private set; }
    }
}
