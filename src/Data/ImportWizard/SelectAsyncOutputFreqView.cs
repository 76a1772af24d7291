/*
 * Shows a wizard page with the file path and a drop-down list of fixed output frequencies in Hz,
 * starting at 20. The caller sets ImportFilePath and reads SelectedAsyncCaptureFrequency.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace TorteDex.SensorExplorer.Views.Data.ImportWizard
{
    /// <summary>
    /// The wizard page that asks at which output frequency the asynchronous capture was
    /// recorded; the records of the capture are timed by it.
    /// </summary>
    public class SelectAsyncOutputFreqView : UserControl
    {
        /// <summary>
        /// The combo box holds these values as boxed ints, and the getter below unboxes the
        /// selected one.
        /// </summary>
        private static readonly int[] Frequencies = { 1, 2, 4, 5, 10, 20, 25, 40, 50, 100, 200 };
        private const int DefaultFrequency = 20;

        #region Designer

        private KryptonPanel kryptonPanel1;
        private KryptonLabel kryptonLabel1;
        private KryptonLabel _lblImportFileLocation;
        private KryptonLabel kryptonLabel2;
        private KryptonComboBox _cmbFrequency;
        private KryptonLabel kryptonLabel3;

        private void InitializeComponent()
        {
            this.kryptonPanel1 = new KryptonPanel();
            this.kryptonLabel1 = new KryptonLabel();
            this._lblImportFileLocation = new KryptonLabel();
            this.kryptonLabel2 = new KryptonLabel();
            this._cmbFrequency = new KryptonComboBox();
            this.kryptonLabel3 = new KryptonLabel();
            ((ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((ISupportInitialize)(this._cmbFrequency)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.kryptonLabel3);
            this.kryptonPanel1.Controls.Add(this._cmbFrequency);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel2);
            this.kryptonPanel1.Controls.Add(this._lblImportFileLocation);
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
            this.kryptonLabel1.Size = new Size(72, 20);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Import File:";
            // 
            // _lblImportFileLocation
            // 
            this._lblImportFileLocation.LabelStyle = LabelStyle.BoldControl;
            this._lblImportFileLocation.Location = new Point(74, 4);
            this._lblImportFileLocation.Name = "_lblImportFileLocation";
            this._lblImportFileLocation.Size = new Size(107, 20);
            this._lblImportFileLocation.TabIndex = 1;
            this._lblImportFileLocation.Values.Text = "";
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.LabelStyle = LabelStyle.BoldControl;
            this.kryptonLabel2.Location = new Point(4, 43);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new Size(420, 20);
            this.kryptonLabel2.TabIndex = 2;
            this.kryptonLabel2.Values.Text = "Please select below the asynchronous output frequency of the captured sensor.";
            // 
            // _cmbFrequency
            // 
            this._cmbFrequency.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cmbFrequency.DropDownWidth = 80;
            this._cmbFrequency.Location = new Point(26, 70);
            this._cmbFrequency.Name = "_cmbFrequency";
            this._cmbFrequency.Size = new Size(80, 21);
            this._cmbFrequency.TabIndex = 3;
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.LabelStyle = LabelStyle.BoldControl;
            this.kryptonLabel3.Location = new Point(112, 70);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new Size(24, 20);
            this.kryptonLabel3.TabIndex = 4;
            this.kryptonLabel3.Values.Text = "Hz";
            // 
            // SelectAsyncOutputFreqView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "SelectAsyncOutputFreqView";
            this.Size = new Size(750, 500);
            ((ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((ISupportInitialize)(this._cmbFrequency)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public SelectAsyncOutputFreqView()
        {
            InitializeComponent();

            foreach (var frequency in Frequencies)
            {
                _cmbFrequency.Items.Add(frequency);
            }
            // Selection matches by value against the boxed ints, so the item 20 is the one
            // selected.
            _cmbFrequency.SelectedItem = DefaultFrequency;
        }

        public string ImportFilePath
        {
            set { _lblImportFileLocation.Text = value; }
        }

        public int SelectedAsyncCaptureFrequency
        {
            // Because DropDownList style lets the user pick only from the list, the selected item
            // is always one of the Frequencies values.
            get { return (int)_cmbFrequency.SelectedItem; }
        }
    }
}
