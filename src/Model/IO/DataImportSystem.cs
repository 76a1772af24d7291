using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.Logging;
using TorteDex.SensorExplorer.Model.Printing;
using TorteDex.SensorExplorer.Views.Data.Import;
using TorteDex.SensorExplorer.Views.Data.ImportWizard;

namespace TorteDex.SensorExplorer.Model.IO
{
    /// <summary>
    /// Imports files as new data sets: a Sensor Explorer data log or an asynchronous capture
    /// through the import wizard, a delimited text log through the data import view.
    /// </summary>
    public class DataImportSystem : IDataImportSystem
    {
        private const string SystemName = "Data";
        private const string Title = "Import Data";

        /// <summary>
        /// The internal file types the wizard can list; it shows them only on request.
        /// </summary>
        private static readonly Dictionary<object, string> InternalFileTypes = new Dictionary<object, string>
        {
            { ImportFileType.TorteDexInternal, "TorteDex internal log" }
        };

        private readonly ElementRepository _elementRepository;
        private readonly IWin32Window _owner;
        private readonly LogSystem _log;

        public DataImportSystem(ElementRepository elementRepository, IWin32Window owner, LogSystem log)
        {
            _elementRepository = elementRepository;
            _owner = owner;
            _log = log;
        }

        public void PerformDataImport()
        {
            var path = ChooseFile("Data files (*.txt;*.csv;*.log)|*.txt;*.csv;*.log|All files (*.*)|*.*");
            if (path != null) PerformDataImport(path);
        }

        /// <summary>
        /// The import wizard for the file: its Next reads the file as the chosen type.
        /// </summary>
        public void PerformDataImport(string path)
        {
            using (var view = new DataImportWizardForm(InternalFileTypes))
            {
                view.ImportFilePath = path;
                view.RequestStartDataImport = v => Import(v.ImportFilePath, () =>
                {
                    if (v.SelectedImportFileType == ImportFileType.SensorExplorerDataLog) return DataLogFile.Read(v.ImportFilePath);
                    if (v.SelectedImportFileType == ImportFileType.AsynchronousCapture)
                    {
                        var sensor = v.SelectedAsyncInputSensorType == AsyncInputSensorType.Vn100 ? "VN-100" : "VN-200";
                        return CaptureFile.Read(v.ImportFilePath, v.SelectedAsyncCaptureFrequency, sensor);
                    }
                    throw new FormatException("TorteDex internal logs cannot be imported.");
                });
                view.ShowDialog(_owner);
            }
        }

        public void PerformDataLogImport()
        {
            var path = ChooseFile("Delimited text (*.txt;*.csv)|*.txt;*.csv|All files (*.*)|*.*");
            if (path != null) PerformDataLogImport(path);
        }

        /// <summary>
        /// The data import view for the delimited text log: Import makes a data set of the
        /// assigned columns.
        /// </summary>
        public void PerformDataLogImport(string path)
        {
            var rows = DelimitedLog.ReadRows(path);
            using (var form = new DataLogImportForm { Text = "Import Data Log - " + Path.GetFileName(path) })
            {
                form.ImportView.LoadAvailableDataStreams(DelimitedLog.ResultTypes.Select(t => new DataImportDataType(t, t)).ToArray());
                form.ImportView.LoadRawDataToDisplay(rows);
                form.RequestImport += (s, e) =>
                {
                    if (Import(path, () => DelimitedLog.Read(path, rows, form.ImportView.GetImportResults(), form.ImportView.GetColumnAssignments())))
                    {
                        form.DialogResult = DialogResult.OK;
                    }
                };
                form.ShowDialog(_owner);
            }
        }

        private string ChooseFile(string filter)
        {
            using (var dialog = new OpenFileDialog { Filter = filter, Title = Title })
            {
                return dialog.ShowDialog(_owner) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>
        /// Adds the data set read from the file, named after the file; a file the reader refuses
        /// gives a message and no data set.
        /// </summary>
        private bool Import(string path, Func<DataSet> read)
        {
            try
            {
                var dataSet = read();
                var names = _elementRepository.RetrieveElementList(Common.DataSetTypeId).Cast<IDataSet>().Select(ds => ds.Name).ToList();
                var name = dataSet.Name;
                for (var number = 2; names.Contains(name); number++)
                {
                    name = dataSet.Name + " (" + number + ")";
                }
                dataSet.Name = name;
                _elementRepository.AddElement(Common.DataSetTypeId, dataSet);
                _log.Log(LogLevel.Info, SystemName, "Imported " + path + " as " + name + ": " + dataSet.RecordCount + " records.");
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is IOException || ex is UnauthorizedAccessException)
            {
                _log.Log(LogLevel.Error, SystemName, "Import of " + path + " failed: " + ex.Message);
                KryptonMessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
