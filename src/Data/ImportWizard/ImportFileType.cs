namespace TorteDex.SensorExplorer.Views.Data.ImportWizard
{
    /// <summary>
    /// The type of data being imported into SensorExplorer.
    /// </summary>
    public enum ImportFileType
    {
        /// <summary>
        /// SensorExplorer Data Logs
        /// </summary>
        SensorExplorerDataLog,

        /// <summary>
        /// Asynchronous capture from a sensor.
        /// </summary>
        AsynchronousCapture,

        /// <summary>
        /// TorteDex Sensor Internal Log Files (i.e. *.dat)
        /// </summary>
        TorteDexInternal
    }
}
