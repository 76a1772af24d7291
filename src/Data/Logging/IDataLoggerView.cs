namespace TorteDex.SensorExplorer.Views.Data.Logging
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the view of logging incoming data from connected sensors.
    /// </summary>
    public interface IDataLoggerView
    {
        /// <summary>
        /// Fired when the user wishes to stop recording measurements.
        /// </summary>
        event EventHandler RequestRecordStop;

        /// <summary>
        /// Fired when the user wishes to discard the latest measurements and start over.
        /// </summary>
        event EventHandler RequestReset;

        /// <summary>
        /// Gets the list of all sensors available to record data from.
        /// </summary>
        ICollection<DataLoggerViewSensorItem> SensorList { get; }
    }
}
