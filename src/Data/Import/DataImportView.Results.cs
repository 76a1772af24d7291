using System;
using System.Linq;
using System.Windows.Forms;

namespace TorteDex.SensorExplorer.Views.Data.Import
{
    public partial class DataImportView
    {
        private const string DontUse = "Don't Use";

        /// <summary>
        /// The import results that have a type and a name: (type, name).
        /// </summary>
        public Tuple<string, string>[] GetImportResults()
        {
            _dgvImportResults.EndEdit();
            return Enumerable.Range(0, _dgvImportResults.Columns.Count)
                             .Select(i => Tuple.Create(_dgvImportResults.Rows[0].Cells[i].Value as string, _dgvImportResults.Rows[1].Cells[i].Value as string))
                             .Where(r => !string.IsNullOrEmpty(r.Item1) && !string.IsNullOrEmpty(r.Item2))
                             .ToArray();
        }

        /// <summary>
        /// The result part each raw column is assigned to ("Acceleration A.X"), or null for a
        /// column not used.
        /// </summary>
        public string[] GetColumnAssignments()
        {
            _dgvColumnAssignments.EndEdit();
            return _dgvColumnAssignments.Rows[0].Cells.Cast<DataGridViewCell>()
                                        .Select(c => c.Value as string == DontUse ? null : c.Value as string)
                                        .ToArray();
        }
    }
}
