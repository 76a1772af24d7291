namespace TorteDex.SensorExplorer.Views.Data.ImportWizard
{
    using System;

    /// <summary>
    /// View containing declarations for the data import wizard.
    /// </summary>
    public interface IDataImportWizardView
    {
        /// <summary>
        /// Load data set requested by the user to be imported.
        /// </summary>
        event EventHandler RequestAssignSensors;

        /// <summary>
        /// Request to start data import.
        /// </summary>
        Func<IDataImportWizardView, bool> RequestStartDataImport { get; set; }

        /// <summary>
        /// Get or sets whether the internal VN-100 settings were selected.
        /// </summary>
        bool DisplayInternalOptions { get; set; }

        /// <summary>
        /// Gets or sets the file path of the selected import file.
        /// </summary>
        string ImportFilePath { get; set; }

        /// <summary>
        /// Gets the desired async input sensor type.
        /// </summary>
        AsyncInputSensorType SelectedAsyncInputSensorType { get; }

        /// <summary>
        /// Gets the desired import file type.
        /// </summary>
        ImportFileType SelectedImportFileType { get; }

        /// <summary>
        /// Gets the desired TorteDex internal file type (i.e. ASCII or binary).
        /// </summary>
        object SelectedTorteDexInternalFileType { get; }

        /// <summary>
        /// Gets the desired capture frequency (in Hz).
        /// </summary>
        int SelectedAsyncCaptureFrequency { get; }

        /// <summary>
        /// Load sensor assignments to be assigned by the user.
        /// </summary>
        /// <param name="sensorAssignments">Array of Tuples with Sensor names representing available sensors for assignment (Item1) and Data streams representing the data streams that they could be mapped to.</param>
        /// <param name="availableSensors">Array of strings with available options for the user to select from an assign to the data streams names they would be assigned to.</param>
        void LoadSensorAssignments(Tuple<string, string>[] sensorAssignments, string[] availableSensors);

        /// <summary>
        /// The the user's sensor assignments from the view.
        /// </summary>
        /// <returns>Array of Tuples with user selected sensor names representing selected sensors for assignment (Item1) and Data streams representing the data streams that they may been mapped to.</returns>
        Tuple<string, string>[] GetSensorAssignments();
    }
}
