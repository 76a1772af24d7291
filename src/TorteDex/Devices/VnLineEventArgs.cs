using System;

namespace TorteDex.Devices
{
    /// <summary>
    /// One line received from the sensor, as text without its line ending.
    /// </summary>
    public class VnLineEventArgs : EventArgs
    {
        public VnLineEventArgs(string line)
        {
            Line = line;
        }

        public string Line { get; private set; }
    }
}
