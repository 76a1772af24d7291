namespace TorteDex.SensorExplorer.Views.Windowing
{
    using Model.Windowing;

    /// <summary>
    /// Represents a view of the windowing options available to the user.
    /// </summary>
    public interface IWindowingOptionsView
    {
        /// <summary>
        /// Gets or sets the currently selected window theme.
        /// </summary>
        WindowTheme SelectedTheme { get; set; }
    }
}
