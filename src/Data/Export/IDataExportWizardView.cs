namespace TorteDex.SensorExplorer.Views.Data.Export
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// The data export wizard view.
    /// </summary>
    public interface IDataExportWizardView : INotifyPropertyChanged
    {
        /// <summary>
        /// Fired when the user wishes to cancel exporting data.
        /// </summary>
        event EventHandler RequestCancel;

        /// <summary>
        /// Fired when the user wishes initiate exporting data.
        /// </summary>
        event EventHandler RequestExport;

        /// <summary>
        /// Gets the available export options.
        /// </summary>
        ICollection<DataExportViewOption> ExportOptions { get; }

        /// <summary>
        /// Gets the currently selected export option.
        /// </summary>
        DataExportViewOption SelectedExportOption { get; }

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        void Close();

        /// <summary>
        /// Disables the dialog, preventing the user from interacting with it.
        /// </summary>
        void Disable();
    }
}
