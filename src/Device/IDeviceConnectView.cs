namespace TorteDex.SensorExplorer.Views.Device
{
    using System;
    using Model.DeviceConnect;

    /// <summary>
    /// Represents a view for connecting to a sensor.
    /// </summary>
    public interface IDeviceConnectView
    {
        /// <summary>
        /// Fired when the user wants to connect to a sensor.
        /// </summary>
        event EventHandler RequestToConnect;

        /// <summary>
        /// Fired when the user wishes to cancel the connection request.
        /// </summary>
        event EventHandler RequestToCancel;

        /// <summary>
        /// Gets the device connect type selected by the user.
        /// </summary>
        DeviceConnectType SelectedDeviceConnectType { get; }

        /// <summary>
        /// Gets whether or not the user wants to query the sensor after making the connection.
        /// </summary>
        bool ShouldQuerySensorAfterConnecting { get; }
    
        /// <summary>
        /// Loads the available device types that the user can connect to.
        /// </summary>
        /// <param name="deviceConnectTypes">The available device connection types.</param>
        void LoadAvailableDeviceTypes(DeviceConnectType[] deviceConnectTypes);
    }
}
