using System;

namespace TorteDex.Devices
{
    /// <summary>
    /// The sensor answered a command with $VNERR.
    /// </summary>
    public class VnDeviceException : Exception
    {
        public VnDeviceException(int errorCode, string command)
            : base(string.Format("The sensor answered \"{0}\" with error {1}.", command, errorCode))
        {
        }
    }
}
