/*
 * Shows a vector as a read-only, one-column grid, with one row per component and the component's
 * name in the row header. InitializeView must run first: it adds the rows and sizes the grid to
 * fit them exactly. Setting Values then writes each component into its row, optionally formatted
 * with DoubleToStringConversion.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.Maths.LinearAlgebra;

namespace TorteDex.SensorExplorer.Views.Data.Raw
{
    public class VectorViewOld : UserControl, IVectorView
    {
        #region Designer
        
        private IContainer components;
        private KryptonPanel kryptonPanel1;
        private KryptonDataGridView _dgvVector;
        private DataGridViewTextBoxColumn VectorComponents;

        #endregion

        #region Public Members

        private Vector _values;

        public string DoubleToStringConversion { get; set; }

        /// <summary>
        /// Writes component i into cell 0 of row i. InitializeView must already have created at
        /// least Dimensions rows. When DoubleToStringConversion is set, it is passed to
        /// double.ToString as the format; otherwise the raw double is stored.
        /// </summary>
        public Vector Values
        {
            get { return _values; }
            set
            {
                _values = value;
                for (var i = 0; i < value.Dimensions; i++)
                {   
                    if (DoubleToStringConversion != null)
                    {
                        _dgvVector.Rows[i].Cells[0].Value = value[i].ToString(DoubleToStringConversion);   
                    }
                    else
                    {
                        _dgvVector.Rows[i].Cells[0].Value = value[i];
                    }
                }
            }
        }

        /// <summary>
        /// Appends one row per component, headed by componentDescriptors[i], so the array needs at
        /// least vectorDiminsion entries. A second call adds rows after the existing ones.
        /// </summary>
        public void InitializeView(int vectorDiminsion, string[] componentDescriptors)
        {
            for (var i = 0; i < vectorDiminsion; i++)
            {
                var row        = new DataGridViewRow();
                      row.HeaderCell.Value = componentDescriptors[i];
                      row.Cells.Add(new DataGridViewTextBoxCell());

                _dgvVector.Rows.Add(row);
            }

            // The width is the sum of the column widths plus the row header width, so the column
            // and the headers fit with nothing cut off.
            var width = 0;
            foreach (DataGridViewColumn dgvColumn in _dgvVector.Columns)
            {
                width += dgvColumn.Width;
            }
            width += _dgvVector.RowHeadersWidth;

            // The height is the sum of the row heights plus one pixel; for example, three rows of
            // 22 pixels give 67. With scroll bars off, this size decides what is visible, and the
            // auto-sizing panel and control follow it.
            var height = 0;
            foreach (DataGridViewRow dgvRow in _dgvVector.Rows)
            {
                height += dgvRow.Height;
            }

            _dgvVector.Size = new Size(width, height+1);
        }

        #endregion


        #region Constructor

        public VectorViewOld()
        {
            InitializeComponent();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            DataGridViewCellStyle rowsCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle componentsCellStyle = new DataGridViewCellStyle();
            this.kryptonPanel1 = new KryptonPanel();
            this._dgvVector = new KryptonDataGridView();
            this.VectorComponents = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((ISupportInitialize)(this._dgvVector)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.AutoSize = true;
            this.kryptonPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.kryptonPanel1.Controls.Add(this._dgvVector);
            this.kryptonPanel1.Location = new Point(0, 0);
            this.kryptonPanel1.Margin = new Padding(0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new Size(81, 77);
            this.kryptonPanel1.TabIndex = 0;
            // 
            // _dgvVector
            // 
            this._dgvVector.AllowUserToAddRows = false;
            this._dgvVector.AllowUserToDeleteRows = false;
            this._dgvVector.ColumnHeadersVisible = false;
            this._dgvVector.Columns.AddRange(new DataGridViewColumn[] {
            this.VectorComponents});
            this._dgvVector.DisplayCurrentRowGlyph = false;
            this._dgvVector.Location = new Point(0, 0);
            this._dgvVector.Margin = new Padding(0);
            this._dgvVector.Name = "_dgvVector";
            this._dgvVector.ReadOnly = true;
            rowsCellStyle.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._dgvVector.RowsDefaultCellStyle = rowsCellStyle;
            this._dgvVector.ScrollBars = ScrollBars.None;
            this._dgvVector.ShowEditingIcon = false;
            this._dgvVector.Size = new Size(81, 77);
            this._dgvVector.TabIndex = 0;
            // 
            // VectorComponents
            // 
            componentsCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.VectorComponents.DefaultCellStyle = componentsCellStyle;
            this.VectorComponents.HeaderText = "Components";
            this.VectorComponents.Name = "VectorComponents";
            this.VectorComponents.ReadOnly = true;
            // 
            // VectorViewOld
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "VectorView";
            this.Size = new Size(81, 77);
            ((ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((ISupportInitialize)(this._dgvVector)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
