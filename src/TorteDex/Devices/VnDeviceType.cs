namespace TorteDex.Devices
{
    /// <summary>
    /// The sensor models the driver knows; Unknown until <see cref="VnDevice.Query"/> has read the model number.
    /// </summary>
    public enum VnDeviceType
    {
        Unknown,
        Vn100,
        Vn200,
        Vn300
    }
}
