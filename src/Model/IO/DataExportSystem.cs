/*
 * Builds the export wizard with two options and wires its requests: Cancel closes the wizard and
 * Export runs Export. Export keeps the wizard open when the options are incomplete. Otherwise it
 * disables the view, writes through DataLogFile or KmlFile according to the option's name, and
 * logs the result. It shows a message for IO, access and argument failures, and then closes the
 * wizard.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.Logging;
using TorteDex.SensorExplorer.Views.Data.Export;

namespace TorteDex.SensorExplorer.Model.IO
{
    /// <summary>
    /// Exports a data set through the export wizard: as Sensor Explorer data logs (Individual)
    /// or as a Google Earth path.
    /// </summary>
    public class DataExportSystem
    {
        private const string SystemName = "Data";
        private const string Title = "Export Data";
        /// <summary>
        /// These names are both the labels and what Export compares against; any option not named
        /// Individual is written by KmlFile.
        /// </summary>
        private const string Individual = "Individual";
        private const string GoogleEarth = "Google Earth";

        private readonly IWin32Window _owner;
        private readonly LogSystem _log;

        public DataExportSystem(IWin32Window owner, LogSystem log)
        {
            _owner = owner;
            _log = log;
        }

        public void PerformDataExport(IDataSet dataSet)
        {
            using (var view = new DataExportWizardForm { Text = Title + " - " + dataSet.Name })
            {
                // Null when the data set has at least one position stream; otherwise the Google
                // Earth option gets this note.
                var positionsNote = KmlFile.PositionStreams(dataSet).Any() ? null : dataSet.Name + " holds no positions to show in Google Earth.";
                view.ExportOptions.Add(new DataExportViewOption(Individual, new IndividualOptionsView()));
                view.ExportOptions.Add(new DataExportViewOption(GoogleEarth, new GoogleEarthOptionsView(), positionsNote));
                view.RequestCancel += (s, e) => view.Close();
                view.RequestExport += (s, e) => Export(view, dataSet);
                view.ShowDialog(_owner);
            }
        }

        /// <summary>
        /// Writes the files the selected option describes; without a save location nothing runs.
        /// </summary>
        private void Export(IDataExportWizardView view, IDataSet dataSet)
        {
            var option = view.SelectedExportOption;
            if (!option.OptionsView.AreAllOptionsValid())
            {
                KryptonMessageBox.Show("Choose where to save the export first.", Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Returning before Disable leaves the wizard usable for a second attempt.
                return;
            }
            view.Disable();
            var options = option.OptionsView.GetExportOptions();
            try
            {
                var files = option.Name == Individual ? DataLogFile.Write(dataSet, options) : KmlFile.Write(dataSet, options);
                _log.Log(LogLevel.Info, SystemName, "Exported " + dataSet.Name + " to " + string.Join(", ", files) + ".");
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                // Only IO, access and argument failures are caught here; any other exception
                // leaves Export before Close runs.
                _log.Log(LogLevel.Error, SystemName, "Export of " + dataSet.Name + " failed: " + ex.Message);
                KryptonMessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after a success and after a caught failure, so a failed export also ends the
            // wizard.
            view.Close();
        }
    }
}
