/*
 * Shows one grid row per data stream, with a read-only stream name and a sensor drop-down whose
 * choices come from the caller. LoadSensorAssignments fills the grid, and GetSensorAssignments
 * reads it back as tuples in the same (sensor, stream) order, so the caller can round-trip the
 * data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace TorteDex.SensorExplorer.Views.Data.ImportWizard
{
    /// <summary>
    /// The wizard page that assigns a sensor to each imported data stream: one row per stream,
    /// the sensor chosen from the available ones.
    /// </summary>
    public class SelectedSensorAssignmentView : UserControl
    {
        #region Designer

        private KryptonPanel kryptonPanel1;
        private KryptonLabel kryptonLabel1;
        private KryptonDataGridView _dgvAssignments;
        private DataGridViewTextBoxColumn _colDataStream;
        private DataGridViewComboBoxColumn _colSensor;

        private void InitializeComponent()
        {
            this.kryptonPanel1 = new KryptonPanel();
            this.kryptonLabel1 = new KryptonLabel();
            this._dgvAssignments = new KryptonDataGridView();
            this._colDataStream = new DataGridViewTextBoxColumn();
            this._colSensor = new DataGridViewComboBoxColumn();
            ((ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((ISupportInitialize)(this._dgvAssignments)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this._dgvAssignments);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel1);
            this.kryptonPanel1.Dock = DockStyle.Fill;
            this.kryptonPanel1.Location = new Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new Size(750, 500);
            this.kryptonPanel1.TabIndex = 0;
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.LabelStyle = LabelStyle.BoldControl;
            this.kryptonLabel1.Location = new Point(4, 4);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new Size(330, 20);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Please select below the sensor of each data stream.";
            // 
            // _dgvAssignments
            // 
            this._dgvAssignments.AllowUserToAddRows = false;
            this._dgvAssignments.AllowUserToDeleteRows = false;
            this._dgvAssignments.AllowUserToResizeRows = false;
            this._dgvAssignments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._dgvAssignments.Columns.AddRange(new DataGridViewColumn[] { this._colDataStream, this._colSensor });
            this._dgvAssignments.EditMode = DataGridViewEditMode.EditOnEnter;
            this._dgvAssignments.Location = new Point(4, 30);
            this._dgvAssignments.Name = "_dgvAssignments";
            this._dgvAssignments.RowHeadersVisible = false;
            this._dgvAssignments.Size = new Size(742, 466);
            this._dgvAssignments.TabIndex = 1;
            // 
            // _colDataStream
            // 
            this._colDataStream.HeaderText = "Data Stream";
            this._colDataStream.Name = "_colDataStream";
            this._colDataStream.ReadOnly = true;
            this._colDataStream.Width = 300;
            // 
            // _colSensor
            // 
            this._colSensor.HeaderText = "Sensor";
            this._colSensor.Name = "_colSensor";
            this._colSensor.Width = 300;
            // 
            // SelectedSensorAssignmentView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "SelectedSensorAssignmentView";
            this.Size = new Size(750, 500);
            ((ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((ISupportInitialize)(this._dgvAssignments)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public SelectedSensorAssignmentView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One row per assignment: its data stream (Item2) and its sensor (Item1), chosen from
        /// the available sensors.
        /// </summary>
        public void LoadSensorAssignments(Tuple<string, string>[] sensorAssignments, string[] availableSensors)
        {
            // The old rows and the old choices are removed first, so a second load replaces the
            // first one instead of adding to it.
            _dgvAssignments.Rows.Clear();
            _colSensor.Items.Clear();
            _colSensor.Items.AddRange(availableSensors.Cast<object>().ToArray());
            foreach (var assignment in sensorAssignments)
            {
                // Cells are given in column order, stream first and sensor second, which is why
                // the tuple's items appear swapped here.
                _dgvAssignments.Rows.Add(assignment.Item2, assignment.Item1);
            }
        }

        public Tuple<string, string>[] GetSensorAssignments()
        {
            // EditOnEnter leaves a combo cell in edit mode; EndEdit commits its pending choice so
            // that the read below sees it.
            _dgvAssignments.EndEdit();
            // Builds the tuple back as (sensor, stream), the same shape LoadSensorAssignments
            // takes.
            return _dgvAssignments.Rows.Cast<DataGridViewRow>()
                                  .Select(r => Tuple.Create(r.Cells[1].Value as string, r.Cells[0].Value as string))
                                  .ToArray();
        }
    }
}
