namespace TorteDex.SensorExplorer.Views.ProgramOptions
{
    using System.Collections.Generic;
    using Model.SystemModule;

    /// <summary>
    /// Represents the views that make up the program options view.
    /// </summary>
    public interface IProgramOptionsView
    {
        /// <summary>
        /// Gets the collection of views in the program options view.
        /// </summary>
        ICollection<ProgramOptionsItem> Items { get; }
    }
}
