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
            ErrorCode = errorCode;
        }

        /// <summary>
        /// The code of the $VNERR answer (4 invalid checksum, 5 invalid command, 6 wrong number of parameters,
        /// 7 invalid parameter, 8 invalid register).
        /// </summary>
        public int ErrorCode { get; private set; }
    }
}
