namespace TorteDex.SensorExplorer.Views.ToolStrips
{
    using System;
    using System.Windows.Forms;
    using Model;
    using Model.Graphing;
    using Model.ProgramSystem;

    /// <summary>
    /// Represents a toolstrip that the user can select common options from/use.
    /// </summary>
    public interface IToolStripView
    {
        /// <summary>
        /// Fired when the user wishes to tare the current selected sensor.
        /// </summary>
        event EventHandler RequestTareCurrentSensor;

        /// <summary>
        /// Fired when the user wishes to tare all sensors.
        /// </summary>
        event EventHandler RequestTareAllSensors;

        /// <summary>
        /// Fired when the user wishes to start data playback.
        /// </summary>
        event EventHandler RequestStartDataPlayback;

        /// <summary>
        /// Fired when the user wishes to stop data playback.
        /// </summary>
        event EventHandler RequestStopDataPlayback;

        /// <summary>
        /// Fired when the user wishes to stop logging data.
        /// </summary>
        event EventHandler RequestStopDataLogging;

        /// <summary>
        /// Fired when the user wishes to start logging data.
        /// </summary>
        event EventHandler RequestStartDataLogging;

        /// <summary>
        /// Fired when the user wishes to change the data mode.
        /// </summary>
        event EventHandler<SingleValueEventArgs<DataMode>> RequestChangeDataMode;

        /// <summary>
        /// Fired when the user request a pause of live data.
        /// </summary>
        event EventHandler RequestPauseLiveData;
        
        /// <summary>
        /// Fired when the user request to resume streaming of live data.
        /// </summary>
        event EventHandler RequestResumeLiveData;

        /// <summary>
        /// Gets the Tool Strip display element.
        /// </summary>
        ToolStrip ToolStripControl { get; }
    }
}
