namespace TorteDex.SensorExplorer.Views.Plotting
{
    using Model;

    /// <summary>
    /// Represents the view for the configuring the plotting settings.
    /// </summary>
    public interface IPlottingOptionsView
    {
        /// <summary>
        /// Gets or sets the currently selected <see cref="PlottingEngine"/>.
        /// </summary>
        PlottingEngine SelectedPlottingEngine { get; set; }
    }
}
