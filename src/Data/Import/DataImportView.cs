using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorteDex.SensorExplorer.Views.Data.Import
{
    public partial class DataImportView : UserControl, IDataImportView
    {
        private DataImportDataType[] _availDataStreams;  // the available data types given for this view
        /// <summary>
        /// Width in pixels of the widest type DisplayName. Each result-type dropdown adds 10 to it.
        /// </summary>
        private int _dropDownPixelWidthForDataStreamType; 

        /// <summary>
        /// Called by the presenter to load the imported data to the datagrid.
        /// </summary>
        /// <param name="rawData">The rows of raw data, where the first row may be a header row.</param>
        public void LoadRawDataToDisplay(string[][] rawData)
        {
            // deterimine the maximum column count for the input data
            int columnCount = 0;
            // Rows may differ in length, so the grid gets as many columns as the widest row.
            // Shorter rows fill only their leading cells.
            foreach (string[] row in rawData)
            {
                if (row.Length > columnCount)
                    columnCount = row.Length;
            }

            // add all data input columns
            for (int i = 0; i < columnCount; i++)
            {
                string colName = string.Format("C{0}", i);
                DataGridViewTextBoxColumn textbox = new DataGridViewTextBoxColumn { Name = colName, HeaderText = colName, SortMode = DataGridViewColumnSortMode.NotSortable };
                _dgvRawDataInput.Columns.Add(textbox);

                // The assignment grid gets exactly one column per raw column. The width-sync
                // handlers depend on this, because they match columns by index.
                _dgvColumnAssignments.Columns.Add(new DataGridViewComboBoxColumn());
            }

            // add two new rows to the assignment grid
            _dgvColumnAssignments.Rows.Add();
            // Only row 0 is given dropdown choices, in LoadAvailableDataTypes.
            _dgvColumnAssignments.Rows.Add();

            foreach (string[] row in rawData)
            {
                _dgvRawDataInput.Rows.Add(row);
            }

            // This runs last, so that every new assignment cell in row 0 gets its choices and
            // starts at "Don't Use".
            RefreshAssignmentTypeChoices();
        }

        /// <summary>
        /// Called by the presenter to load the available data types that this interface knows about.
        /// </summary>
        /// <param name="types">The various data types that will be associated with each column assignment.</param>
        public void LoadAvailableDataStreams(DataImportDataType[] types)
        {
            // save the available types
            _availDataStreams = types;

            //// determine the size of the combobox 
            Graphics g = CreateGraphics();
            // Pixel units keep the measured widths in the same units as DropDownWidth.
            g.PageUnit = GraphicsUnit.Pixel;
            foreach (DataImportDataType type in _availDataStreams)
            {
                SizeF measureString = g.MeasureString(type.DisplayName, Font);
                // The maximum is kept from earlier calls, so the width never shrinks if the list
                // is reloaded.
                if (measureString.Width > _dropDownPixelWidthForDataStreamType)
                    _dropDownPixelWidthForDataStreamType = (int)Math.Round(measureString.Width, MidpointRounding.AwayFromZero); 
            }
            g.Dispose();
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DataImportView()
        {
            InitializeComponent();

            // clear the column assignments
            _dgvColumnAssignments.Columns.Clear();

            // hide the configuration parameters for now
            _lblConfiguration.Visible = false;
            _tableConfiguration.Visible = false;

            // disable the ability to change the header heights for all datagrids
            _dgvRawDataInput.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            _dgvImportResults.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        }

        /// <summary>
        /// Loads the available data types to be assigned to the various columns of data that the user
        /// can select for import along the timestamp and VPE without having to enter them manually.
        /// </summary>
        /// <param name="types">The available data types.</param>
        private void LoadAvailableDataTypes(string[] types)
        {
            // first, determine if we need to expand the dropdown box size
            Graphics g = CreateGraphics();
            g.PageUnit = GraphicsUnit.Pixel;
            int maxWidth = 0;
            foreach (string type in types)
            {
                SizeF measureString = g.MeasureString(type, Font);
                if (measureString.Width > maxWidth)
                    maxWidth = (int) Math.Round(measureString.Width, MidpointRounding.AwayFromZero);
            }
            g.Dispose();

            // now define the combobox contents for the available columns
            foreach (DataGridViewComboBoxCell cell in _dgvColumnAssignments.Rows[0].Cells)
            {
                // Items are cleared first because this runs again whenever a result name or type
                // changes. Without it, choices would pile up.
                object assigned = cell.Value;
                cell.Items.Clear();
                cell.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                cell.Items.Add("Don't Use");
                cell.Items.AddRange(types);
                cell.DisplayMember = "DisplayName";
                // The extra 10 pixels give room beyond the widest text. For example, a text width
                // of 87.5 rounds away from zero to 88, giving a DropDownWidth of 98.
                cell.DropDownWidth = maxWidth + 10;
                // An assignment that is still a choice is kept; any other starts at "Don't Use".
                cell.Value = assigned != null && cell.Items.Contains(assigned) ? assigned : "Don't Use";
            }
        }


        #region Event Callbacks
        private void DgvRawDataInputColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            int index = _dgvRawDataInput.Columns.IndexOf(e.Column);
            // Relies on both grids having the same number of columns in the same order.
            _dgvColumnAssignments.Columns[index].Width = e.Column.Width;
        }

        private void DgvColumnAssignmentsColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            int index = _dgvColumnAssignments.Columns.IndexOf(e.Column);
            _dgvRawDataInput.Columns[index].Width = e.Column.Width;
        }

        private void DgvRawDataInputScroll(object sender, ScrollEventArgs e)
        {
            // The assignment grid has no scroll bars, so it follows the raw grid's offset to keep
            // its columns lined up.
            _dgvColumnAssignments.HorizontalScrollingOffset = _dgvRawDataInput.HorizontalScrollingOffset;
        }

        private void BtnAddNewColumnClick(object sender, EventArgs e)
        {
            // The column is named from the count before it is added, so results are named R0, R1,
            // R2 and so on.
            string colName = string.Format("R{0}", _dgvImportResults.Columns.Count);
            
            // if this is the first row, we will need to add the additional timestamp and VPE rows
            bool addRows = false;
            // Rows span every column, so the type row and the name row are added only once, with
            // the first column.
            if (_dgvImportResults.Columns.Count == 0)
                addRows = true;

            DataGridViewTextBoxColumn textbox = new DataGridViewTextBoxColumn { Name = colName, HeaderText = colName, SortMode = DataGridViewColumnSortMode.NotSortable };
            int columnIndex = _dgvImportResults.Columns.Add(textbox);

            // add the timestamp and VPE rows
            if (addRows)
            {
                _dgvImportResults.Rows.Add();
                _dgvImportResults.Rows.Add();
            }

            // Row 0 holds the type choice, so its plain text cell is swapped for a dropdown. Row 1
            // stays a text cell for the name.
            DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
            cell.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            cell.DisplayMember = "DisplayName";
            cell.DropDownWidth = _dropDownPixelWidthForDataStreamType + 10;
            cell.Items.AddRange(Array.ConvertAll(_availDataStreams, t => t.DisplayName));
        
            _dgvImportResults.Rows[0].Cells[columnIndex] = cell;
        }

        /// <summary>
        /// Row 0 holds the result type and row 1 holds the result name. Changes to any other row
        /// are ignored.
        /// </summary>
        private void DgvImportResultsCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // did the user select the column assignment?
            if (e.RowIndex == 0)
            {
                // as soon as a type is specified, we need to auto-assign a name if it doesn't already exist
                DataGridViewCell typeCell = _dgvImportResults.Rows[0].Cells[e.ColumnIndex];
                // An existing name is never overwritten. Only an empty or null name gets a
                // suggestion, whose change rebuilds the choices; a named result rebuilds them here.
                DataGridViewCell nameCell = _dgvImportResults.Rows[1].Cells[e.ColumnIndex];
                if (nameCell.Value == null || nameCell.Value as string == "")
                    nameCell.Value = DetermineNameForImputResultName(typeCell.Value as string);
                else
                    RefreshAssignmentTypeChoices();
            }
                // is this a name change for a data column?
            else if (e.RowIndex == 1)
            {
                // The assignment choices are derived from result names, so renaming a result must
                // rebuild them.
                RefreshAssignmentTypeChoices();
            }
        }
        #endregion

        /// <summary>
        /// Updates the assignment type choices based on the current assignments for each column.
        /// </summary>
        private void RefreshAssignmentTypeChoices()
        {
            // build map of name to type
            Dictionary<string, string> map = new Dictionary<string, string>();
            // A column is skipped until it has both a name and a type, and while an earlier column
            // has its name.
            for (int i = 0; i < _dgvImportResults.Columns.Count; i++)
            {
                // get the string column name
                string nameCell = _dgvImportResults.Rows[1].Cells[i].Value as string;
                if (!string.IsNullOrEmpty(nameCell))
                {
                    string typeCell = _dgvImportResults.Rows[0].Cells[i].Value as string;
                    if (!string.IsNullOrEmpty(typeCell) && !map.ContainsKey(nameCell))
                        map.Add(nameCell, typeCell);
                }
            }

            // build list of composite object names
            List<string> compositeTypeNames = new List<string>();
            foreach (KeyValuePair<string, string> kvp in map)
            {
                // Each type expands into the fields that a raw column can be assigned to. For
                // example, an "Acceleration" result named "Acc A" offers "Acc A.X", "Acc A.Y" and
                // "Acc A.Z". Types not listed here offer nothing.
                switch (kvp.Value)
                {
                    case "Timestamp":
                        compositeTypeNames.Add(kvp.Key);
                        break;

                    case "Attitude":
                        compositeTypeNames.AddRange(new[] { string.Format("{0}.YawPitchRoll.Yaw", kvp.Key), 
                                                            string.Format("{0}.YawPitchRoll.Pitch", kvp.Key), 
                                                            string.Format("{0}.YawPitchRoll.Roll", kvp.Key), 
                                                            string.Format("{0}.Quaternion.X", kvp.Key),
                                                            string.Format("{0}.Quaternion.Y", kvp.Key),
                                                            string.Format("{0}.Quaternion.Z", kvp.Key),
                                                            string.Format("{0}.Quaternion.W", kvp.Key)});
                        break;

                    case "YawPitchRoll":
                        compositeTypeNames.AddRange(new[] { string.Format("{0}.Yaw", kvp.Key),
                                                            string.Format("{0}.Pitch", kvp.Key),
                                                            string.Format("{0}.Roll", kvp.Key)});
                        break;

                    case "Acceleration":
                    case "Magnetic":
                    case "AngularRate":
                        compositeTypeNames.AddRange(new[] { string.Format("{0}.X", kvp.Key),
                                                            string.Format("{0}.Y", kvp.Key),
                                                            string.Format("{0}.Z", kvp.Key)});
                        break;
                }
            }

            LoadAvailableDataTypes(compositeTypeNames.ToArray());
        }

        /// <summary>
        /// Given the current type, determines a suitable default name for the import result.  A default
        /// name is only assigned if another of that type hasn't been used yet.
        /// </summary>
        /// <param name="typeName">The name of the result type.</param>
        /// <returns>The suggested name.</returns>
        private string DetermineNameForImputResultName(string typeName)
        {
            // The suffix letter advances until the name is unused. For example, if "Timestamp A"
            // is taken, the suggestion is "Timestamp B".
            List<string> allUsedNames = GetAllImportResultNames();
            char ch = 'A';
            string proposedName;
            do
            {
                proposedName = typeName + " " + ch;
                ch++;
            } while (allUsedNames.Contains(proposedName));

            return proposedName;
        }

        /// <summary>
        /// Gets all import result names in the second row.
        /// </summary>
        /// <returns></returns>
        private List<string> GetAllImportResultNames()
        {
            List<string> allUsedNames = new List<string>();
            // Only string values count, so empty name cells are left out.
            foreach (DataGridViewTextBoxCell cell in _dgvImportResults.Rows[1].Cells)
            {
                if (cell.Value is string)
                    allUsedNames.Add(cell.Value as string);
            }

            return allUsedNames;
        }
    }
}
