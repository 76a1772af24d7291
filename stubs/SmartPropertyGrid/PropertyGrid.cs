// Stand-in for VisualHint.SmartPropertyGrid.PropertyGrid: a grid of name/value rows grouped under
// category headers (a two-column DataGridView), whose rows hold their own value or are bound by
// reflection to a property or field of a target object. An object given to SelectedObject is shown in
// the framework's own property grid instead.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace VisualHint.SmartPropertyGrid
{
    public class PropertyGrid : UserControl, ISupportInitialize
    {
        public enum ReadOnlyVisuals
        {
            /// <summary>
            /// Read-only values are drawn in gray text while their row is selected.
            /// </summary>
            GrayedWhenItemSelected
        }

        public enum ValueNotValidBehaviorModes
        {
            /// <summary>
            /// Text that does not convert to the row's type gives back the previous value.
            /// </summary>
            RevertToPrevious
        }

        const int ValueColumn = 1;

        /// <summary>
        /// The rows in display order; row i of the DataGridView shows _rows[i].
        /// </summary>
        readonly List<PropertyEnumerator> _rows = new List<PropertyEnumerator>();
        readonly DataGridView _grid;
        readonly Label _comments;
        readonly System.Windows.Forms.PropertyGrid _objectGrid;

        /// <summary>
        /// True while the grid itself writes cell text, so that no edit is taken from it.
        /// </summary>
        bool _showing;
        Font _categoryFont;
        bool _commentsVisibility = true;
        object _selectedObject;

        public PropertyGrid()
        {
            _grid = new DataGridView();
            _grid.Dock = DockStyle.Fill;
            _grid.BorderStyle = BorderStyle.None;
            _grid.BackgroundColor = SystemColors.Window;
            _grid.GridColor = SystemColors.Control;
            _grid.RowHeadersVisible = false;
            _grid.ColumnHeadersVisible = false;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.AllowUserToResizeRows = false;
            _grid.MultiSelect = false;
            _grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            _grid.EditMode = DataGridViewEditMode.EditOnEnter;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Name", ReadOnly = true, FillWeight = 45, SortMode = DataGridViewColumnSortMode.NotSortable });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Value", FillWeight = 55, SortMode = DataGridViewColumnSortMode.NotSortable });
            _grid.CellEndEdit += GridCellEndEdit;
            _grid.SelectionChanged += GridSelectionChanged;

            _objectGrid = new System.Windows.Forms.PropertyGrid();
            _objectGrid.Dock = DockStyle.Fill;
            _objectGrid.Visible = false;

            _comments = new Label();
            _comments.Dock = DockStyle.Bottom;
            _comments.Height = 35;
            _comments.Padding = new Padding(3);
            _comments.AutoEllipsis = true;
            _comments.BackColor = SystemColors.Control;

            // Fill controls first: the one added last is docked first and takes the bottom edge.
            Controls.Add(_grid);
            Controls.Add(_objectGrid);
            Controls.Add(_comments);
        }

        public event PropertyChangedHandler PropertyChanged;

        /// <summary>
        /// Height of the comment area under the rows, which shows the selected row's comment.
        /// </summary>
        public int CommentsHeight
        {
            get { return _comments.Height; }
            set { _comments.Height = value; }
        }

        public bool CommentsVisibility
        {
            get { return _commentsVisibility; }
            set
            {
                _commentsVisibility = value;
                _comments.Visible = value && _selectedObject == null;
            }
        }

        public ReadOnlyVisuals ReadOnlyVisual { get; set; }

        public bool ShowDefaultValues { get; set; }

        public ValueNotValidBehaviorModes ValueNotValidBehaviorMode { get; set; }

        /// <summary>
        /// An object to show in the framework's property grid in place of the rows; setting it (to
        /// anything, null included) removes the rows, and null shows the now empty rows again.
        /// </summary>
        public object SelectedObject
        {
            get { return _selectedObject; }
            set
            {
                ClearRows();
                _selectedObject = value;
                _objectGrid.SelectedObject = value;
                _objectGrid.Visible = value != null;
                _grid.Visible = value == null;
                _comments.Visible = _commentsVisibility && value == null;
            }
        }

        public PropertyEnumerator AppendRootCategory(int id, string name)
        {
            return AddRow(null, new Property(id, name, null, null, true, 0));
        }

        /// <summary>
        /// Adds a row that keeps its own value of valueType; it is read-only when a
        /// ReadOnlyAttribute(true) is among the attributes.
        /// </summary>
        public PropertyEnumerator AppendManagedProperty(PropertyEnumerator parent, int id, string label, Type valueType, object value, string comment, params Attribute[] attributes)
        {
            return AddValueRow(parent, id, label, new PropertyValue(valueType, value), comment, IsReadOnly(attributes));
        }

        /// <summary>
        /// Adds a row bound to the public property propertyName of target; it is read-only when a
        /// ReadOnlyAttribute(true) is among the attributes or the property has no public setter.
        /// </summary>
        public PropertyEnumerator AppendProperty(PropertyEnumerator parent, int id, string label, object target, string propertyName, string comment, params Attribute[] attributes)
        {
            PropertyInfo property = target.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
            {
                throw new ArgumentException("No public property " + propertyName + " on " + target.GetType().Name + ".", "propertyName");
            }
            return AddValueRow(parent, id, label, new PropertyValue(target, property), comment, IsReadOnly(attributes));
        }

        static bool IsReadOnly(Attribute[] attributes)
        {
            bool readOnly = false;
            foreach (Attribute attribute in attributes)
            {
                ReadOnlyAttribute readOnlyAttribute = attribute as ReadOnlyAttribute;
                readOnly |= readOnlyAttribute != null && readOnlyAttribute.IsReadOnly;
            }
            return readOnly;
        }

        /// <summary>
        /// Adds a row bound to the public field fieldName of target.
        /// </summary>
        public PropertyEnumerator AppendVariable(PropertyEnumerator parent, int id, string label, object target, string fieldName, string comment)
        {
            FieldInfo field = target.GetType().GetField(fieldName, BindingFlags.Public | BindingFlags.Instance);
            if (field == null)
            {
                throw new ArgumentException("No public field " + fieldName + " on " + target.GetType().Name + ".", "fieldName");
            }
            return AddValueRow(parent, id, label, new PropertyValue(target, field), comment, false);
        }

        /// <summary>
        /// Removes all rows and shows the (empty) rows in place of a selected object.
        /// </summary>
        public void Clear()
        {
            SelectedObject = null;
        }

        /// <summary>
        /// Reads every row's value again from where it lives, then repaints.
        /// </summary>
        public override void Refresh()
        {
            foreach (PropertyEnumerator row in _rows)
            {
                if (row.Property.Value != null)
                {
                    ShowValue(row.Property.Value);
                }
            }
            if (_selectedObject != null)
            {
                _objectGrid.Refresh();
            }
            base.Refresh();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        PropertyEnumerator AddValueRow(PropertyEnumerator parent, int id, string label, PropertyValue value, string comment, bool readOnly)
        {
            readOnly |= !value.CanWrite;
            int depth = parent == null ? 0 : parent.Property.Depth + 1;
            return AddRow(parent, new Property(id, label, comment, value, readOnly, depth));
        }

        /// <summary>
        /// Inserts the row after the parent's last descendant (at the end without a parent).
        /// </summary>
        PropertyEnumerator AddRow(PropertyEnumerator parent, Property property)
        {
            int index = _rows.Count;
            int parentIndex = _rows.IndexOf(parent);
            if (parentIndex >= 0)
            {
                index = parentIndex + 1;
                while (index < _rows.Count && _rows[index].Property.Depth > parent.Property.Depth)
                {
                    index++;
                }
            }

            PropertyEnumerator row = new PropertyEnumerator(property);
            _rows.Insert(index, row);

            _showing = true;
            try
            {
                _grid.Rows.Insert(index, new string(' ', 3 * property.Depth) + property.Name, string.Empty);
            }
            finally
            {
                _showing = false;
            }
            DataGridViewRow gridRow = _grid.Rows[index];
            gridRow.ReadOnly = property.ReadOnly || property.IsCategory;
            if (property.IsCategory)
            {
                if (_categoryFont == null)
                {
                    _categoryFont = new Font(Font, FontStyle.Bold);
                }
                gridRow.DefaultCellStyle.Font = _categoryFont;
                gridRow.DefaultCellStyle.BackColor = SystemColors.Control;
                gridRow.DefaultCellStyle.SelectionBackColor = SystemColors.Control;
                gridRow.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
            }
            else
            {
                if (property.ReadOnly)
                {
                    gridRow.Cells[ValueColumn].Style.SelectionForeColor = SystemColors.GrayText;
                }
                property.Value.Changed = ShowValue;
                ShowValue(property.Value);
            }
            return row;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            _categoryFont = null;
        }

        void ClearRows()
        {
            foreach (PropertyEnumerator row in _rows)
            {
                if (row.Property.Value != null)
                {
                    row.Property.Value.Changed = null;
                }
            }
            _rows.Clear();
            _showing = true;
            try
            {
                _grid.Rows.Clear();
            }
            finally
            {
                _showing = false;
            }
            _comments.Text = string.Empty;
        }

        int IndexOf(PropertyValue value)
        {
            for (int i = 0; i < _rows.Count; i++)
            {
                if (_rows[i].Property.Value == value)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Writes the value's text into its cell, unless the user is editing that cell.
        /// </summary>
        void ShowValue(PropertyValue value)
        {
            int index = IndexOf(value);
            if (index < 0)
            {
                return;
            }
            DataGridViewCell cell = _grid.Rows[index].Cells[ValueColumn];
            if (cell.IsInEditMode)
            {
                return;
            }
            _showing = true;
            try
            {
                cell.Value = value.GetText();
            }
            finally
            {
                _showing = false;
            }
        }

        /// <summary>
        /// Takes the text the user typed: converts it to the row's type, stores it and raises
        /// PropertyChanged; text that does not convert (or is refused by the target) reverts.
        /// </summary>
        void GridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (_showing || e.RowIndex < 0 || e.RowIndex >= _rows.Count || e.ColumnIndex != ValueColumn)
            {
                return;
            }
            PropertyEnumerator row = _rows[e.RowIndex];
            PropertyValue value = row.Property.Value;
            if (value == null || row.Property.ReadOnly)
            {
                return;
            }

            string text = Convert.ToString(_grid.Rows[e.RowIndex].Cells[ValueColumn].Value);
            if (text == value.GetText())
            {
                return;
            }
            try
            {
                value.Write(value.Parse(text));
            }
            catch (Exception)
            {
                // ValueNotValidBehaviorModes.RevertToPrevious, the only mode.
                ShowValue(value);
                return;
            }
            ShowValue(value);

            PropertyChangedHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(row));
            }
        }

        void GridSelectionChanged(object sender, EventArgs e)
        {
            DataGridViewCell cell = _grid.CurrentCell;
            if (cell == null || cell.RowIndex < 0 || cell.RowIndex >= _rows.Count)
            {
                _comments.Text = string.Empty;
                return;
            }
            Property property = _rows[cell.RowIndex].Property;
            _comments.Text = property.IsCategory ? property.Name : property.Comment;
        }
    }
}
