namespace TorteDex.SensorExplorer.Views.ProgramSystem
{
    /// <summary>
    /// Represents the general options associated with the application.
    /// </summary>
    public interface IGeneralProgramOptionsView
    {
        /// <summary>
        /// Gets or sets whether the connect device dialog should be displayed on startup.
        /// </summary>
        bool DisplaySensorConnectOnStartup { get; set; }
    }
}
