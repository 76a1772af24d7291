/*
 * A user control that shows the elements of a Vector in a read-only, headerless data grid, either
 * as one column when vertical or as one row when horizontal. Setting VectorSize, DisplayVertical
 * or CellWidth rebuilds the grid's rows and columns, which also empties every cell; setting
 * DisplayedVector then writes the formatted elements into those cells. VectorSize has to be set
 * before a vector is assigned, since the vector's dimension is checked against it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.Maths.LinearAlgebra;

namespace TorteDex.SensorExplorer.Views
{
    public class VectorView : UserControl
    {
        #region Private Members

        private uint _vectorSize;
        private Vector _displayedVector;
        private bool _displayVertical = true;
        private int _cellWidth = 50;

        private IContainer components;
        private KryptonDataGridView _dgv;

        #endregion

        #region Public Properties

        /// <summary>
        /// Format string passed to each element's ToString; null is treated as an empty format.
        /// </summary>
        public string DisplayFormat { get; set; }

        public bool DisplayVertical
        {
            get { return _displayVertical; }
            set
            {
                _displayVertical = value;
                ArrangeView();
            }
        }

        public uint VectorSize
        {
            get { return _vectorSize; }
            set
            {
                _vectorSize = value;
                ArrangeView();
            }
        }

        public Vector DisplayedVector
        {
            get { return _displayedVector; }
            set
            {
                // A non-null vector must have exactly VectorSize dimensions, otherwise
                // InvalidOperationException is thrown and the shown values stay as they were; null
                // clears the cells.
                if (value != null && value.Dimensions != VectorSize)
                {
                    throw new InvalidOperationException();
                }

                _displayedVector = value;
                UpdateDisplayedVector();
            }
        }

        public int CellWidth
        {
            get { return _cellWidth; }
            set
            {
                _cellWidth = value;
                ArrangeView();
            }
        }

        #endregion

        #region Construction

        public VectorView()
        {
            InitializeComponent();
            Initialize();
        }

        #endregion

        #region Private Methods

        private void Initialize()
        {
            // Selection colours equal the normal colours, so clicking a cell shows no highlight.
            _dgv.DefaultCellStyle.SelectionBackColor = _dgv.DefaultCellStyle.BackColor;
            _dgv.DefaultCellStyle.SelectionForeColor = _dgv.DefaultCellStyle.ForeColor;
        }

        /// <summary>
        /// Example: VectorSize 3 vertical gives one column of width CellWidth and three rows, while
        /// horizontal gives three columns named 0 to 2 and one row. Size 0 gives a single column
        /// with no rows vertically, and one placeholder column with one row horizontally.
        /// </summary>
        private void ArrangeView()
        {
            // Clearing rows drops any displayed values; they are not rewritten until
            // DisplayedVector is set again.
            _dgv.Rows.Clear();
            _dgv.Columns.Clear();

            if (DisplayVertical)
            {
                _dgv.Columns.Add("H1", "H2");
                _dgv.Columns[0].Width = CellWidth;
                if (VectorSize > 0)
                    _dgv.Rows.Add((int)VectorSize);

            }

            else
            {
                if (VectorSize > 0)
                {
                    for (int i = 0; i < VectorSize; i++)
                    {
                        _dgv.Columns.Add(i.ToString(), i.ToString());
                        _dgv.Columns[i].Width = CellWidth;
                    }
                }
                else
                {
                    _dgv.Columns.Add("0", "0");
                    _dgv.Columns[0].Width = CellWidth;
                }

                _dgv.Rows.Add(1);
            }
        }

        private void UpdateDisplayedVector()
        {
            string format = DisplayFormat ?? "";

            if (DisplayVertical)
            {
                if (DisplayedVector == null)
                {
                    for (int i = 0; i < VectorSize; i++)
                        _dgv.Rows[i].Cells[0].Value = "";
                    return;
                }


                for (int i = 0; i < VectorSize; i++)
                    _dgv.Rows[i].Cells[0].Value = DisplayedVector[i].ToString(format);
            }
            else
            {
                if (DisplayedVector == null)
                {
                    for (int i = 0; i < VectorSize; i++)
                        _dgv.Rows[0].Cells[i].Value = "";
                    return;
                }

                for (int i = 0; i < VectorSize; i++)
                    _dgv.Rows[0].Cells[i].Value = DisplayedVector[i].ToString(format);
            }
        }

        /// <summary>
        /// Reports the grid's own preferred size, with the height raised to at least 38 pixels.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size s = _dgv.PreferredSize;
            if (s.Height < 38)
                s.Height = 38;    // Hack to get into a minimum state

            return s;
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._dgv = new KryptonDataGridView();
            ((ISupportInitialize)(this._dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.ColumnHeadersVisible = false;
            this._dgv.Dock = DockStyle.Fill;
            this._dgv.Location = new Point(0, 0);
            this._dgv.Name = "_dgv";
            this._dgv.ReadOnly = true;
            this._dgv.RowHeadersVisible = false;
            this._dgv.ScrollBars = ScrollBars.None;
            this._dgv.Size = new Size(168, 118);
            this._dgv.StateCommon.BackStyle = (PaletteBackStyle)40;
            this._dgv.StateCommon.DataCell.Content.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._dgv.TabIndex = 0;
            // 
            // VectorView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._dgv);
            this.Name = "VectorView";
            this.Size = new Size(168, 118);
            ((ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #endregion
    }
}
