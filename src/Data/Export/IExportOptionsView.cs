namespace TorteDex.SensorExplorer.Views.Data.Export
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the view displaying export options for data export.
    /// </summary>
    public interface IExportOptionsView
    {
        /// <summary>
        /// Fired when the user changes one of the export options.
        /// </summary>
        event EventHandler OptionsChanged;

        /// <summary>
        /// Determines whether or not the currently entered options are valid.
        /// </summary>
        bool AreAllOptionsValid();

        /// <summary>
        /// Gets the currently selected options.
        /// </summary>
        /// <returns>Returns a dictionary of all the specific options.  The keys must match those that the exporter will look for when invoked.</returns>
        Dictionary<string, object> GetExportOptions();
    }
}
