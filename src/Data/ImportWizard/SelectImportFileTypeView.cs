/*
 * Shows a wizard page where the user picks the kind of file being imported, using three radio
 * buttons, and reports the choice through read-only properties. The constructor loads the
 * internal-format combo from the caller's dictionary and the sensor combo with two fixed entries,
 * then selects the first item in each. Changing either combo's selection checks the radio button
 * that belongs to it. The internal-format controls stay hidden until DisplayInternalOptions is set
 * to true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace TorteDex.SensorExplorer.Views.Data.ImportWizard
{
    public class SelectImportFileTypeView : UserControl
    {
        #region Designer

        private IContainer components;
        private KryptonPanel kryptonPanel1;
        private KryptonLabel _lblImportFileLocation;
        private KryptonLabel kryptonLabel1;
        private KryptonWrapLabel kryptonWrapLabel2;
        private KryptonWrapLabel kryptonWrapLabel1;
        private KryptonRadioButton _rbAsynchronousCaputureFile;
        private KryptonRadioButton _rbSensorExplorerDataLogFile;
        private KryptonLabel kryptonLabel2;
        private KryptonComboBox _cmbTorteDexInternalFormat;
        private KryptonWrapLabel _lblTorteDexInternalFormat;
        private KryptonRadioButton _rbTorteDexInternalFormat;
        private KryptonComboBox _cmbAsyncInputSensor;

        /// <summary>
        /// The data log radio button starts checked, so SelectedImportFileType has an answer before
        /// the user acts. DisplayMember "Item1" makes both combos show the description half of
        /// their tuples.
        /// </summary>
        private void InitializeComponent()
        {
            this.kryptonPanel1 = new KryptonPanel();
            this._cmbTorteDexInternalFormat = new KryptonComboBox();
            this._lblTorteDexInternalFormat = new KryptonWrapLabel();
            this._rbTorteDexInternalFormat = new KryptonRadioButton();
            this.kryptonWrapLabel2 = new KryptonWrapLabel();
            this.kryptonWrapLabel1 = new KryptonWrapLabel();
            this._rbAsynchronousCaputureFile = new KryptonRadioButton();
            this._rbSensorExplorerDataLogFile = new KryptonRadioButton();
            this.kryptonLabel2 = new KryptonLabel();
            this._lblImportFileLocation = new KryptonLabel();
            this.kryptonLabel1 = new KryptonLabel();
            this._cmbAsyncInputSensor = new KryptonComboBox();
            ((ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((ISupportInitialize)(this._cmbTorteDexInternalFormat)).BeginInit();
            ((ISupportInitialize)(this._cmbAsyncInputSensor)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this._cmbAsyncInputSensor);
            this.kryptonPanel1.Controls.Add(this._cmbTorteDexInternalFormat);
            this.kryptonPanel1.Controls.Add(this._lblTorteDexInternalFormat);
            this.kryptonPanel1.Controls.Add(this._rbTorteDexInternalFormat);
            this.kryptonPanel1.Controls.Add(this.kryptonWrapLabel2);
            this.kryptonPanel1.Controls.Add(this.kryptonWrapLabel1);
            this.kryptonPanel1.Controls.Add(this._rbAsynchronousCaputureFile);
            this.kryptonPanel1.Controls.Add(this._rbSensorExplorerDataLogFile);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel2);
            this.kryptonPanel1.Controls.Add(this._lblImportFileLocation);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel1);
            this.kryptonPanel1.Dock = DockStyle.Fill;
            this.kryptonPanel1.Location = new Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new Size(750, 500);
            this.kryptonPanel1.TabIndex = 0;
            // 
            // _cmbTorteDexInternalFormat
            // 
            this._cmbTorteDexInternalFormat.DisplayMember = "Item1";
            this._cmbTorteDexInternalFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cmbTorteDexInternalFormat.DropDownWidth = 281;
            this._cmbTorteDexInternalFormat.Location = new Point(199, 190);
            this._cmbTorteDexInternalFormat.Name = "_cmbTorteDexInternalFormat";
            this._cmbTorteDexInternalFormat.Size = new Size(281, 21);
            this._cmbTorteDexInternalFormat.TabIndex = 8;
            this._cmbTorteDexInternalFormat.Visible = false;
            // 
            // _lblTorteDexInternalFormat
            // 
            this._lblTorteDexInternalFormat.Font = new Font("Segoe UI", 9F);
            this._lblTorteDexInternalFormat.ForeColor = Color.FromArgb(30, 57, 91);
            this._lblTorteDexInternalFormat.LabelStyle = LabelStyle.BoldControl;
            this._lblTorteDexInternalFormat.Location = new Point(40, 214);
            this._lblTorteDexInternalFormat.Name = "_lblTorteDexInternalFormat";
            this._lblTorteDexInternalFormat.Size = new Size(350, 15);
            this._lblTorteDexInternalFormat.Text = "Select this option if this is an internal file type used by TorteDex.";
            this._lblTorteDexInternalFormat.Visible = false;
            // 
            // _rbTorteDexInternalFormat
            // 
            this._rbTorteDexInternalFormat.LabelStyle = LabelStyle.BoldControl;
            this._rbTorteDexInternalFormat.Location = new Point(26, 191);
            this._rbTorteDexInternalFormat.Name = "_rbTorteDexInternalFormat";
            this._rbTorteDexInternalFormat.Size = new Size(166, 20);
            this._rbTorteDexInternalFormat.TabIndex = 6;
            this._rbTorteDexInternalFormat.Values.Text = "TorteDex Internal Format";
            this._rbTorteDexInternalFormat.Visible = false;
            // 
            // kryptonWrapLabel2
            // 
            this.kryptonWrapLabel2.Font = new Font("Segoe UI", 9F);
            this.kryptonWrapLabel2.ForeColor = Color.FromArgb(30, 57, 91);
            this.kryptonWrapLabel2.LabelStyle = LabelStyle.BoldControl;
            this.kryptonWrapLabel2.Location = new Point(40, 154);
            this.kryptonWrapLabel2.Name = "kryptonWrapLabel2";
            this.kryptonWrapLabel2.Size = new Size(503, 15);
            this.kryptonWrapLabel2.Text = "Select this option if you have recorded the raw asynchronous output from a TorteDex sensor.";
            // 
            // kryptonWrapLabel1
            // 
            this.kryptonWrapLabel1.Font = new Font("Segoe UI", 9F);
            this.kryptonWrapLabel1.ForeColor = Color.FromArgb(30, 57, 91);
            this.kryptonWrapLabel1.LabelStyle = LabelStyle.BoldControl;
            this.kryptonWrapLabel1.Location = new Point(40, 93);
            this.kryptonWrapLabel1.Name = "kryptonWrapLabel1";
            this.kryptonWrapLabel1.Size = new Size(557, 15);
            this.kryptonWrapLabel1.Text = "Select this option if the file you are importing was originally recorded and exported from Sensor Explorer.";
            // 
            // _rbAsynchronousCaputureFile
            // 
            this._rbAsynchronousCaputureFile.LabelStyle = LabelStyle.BoldControl;
            this._rbAsynchronousCaputureFile.Location = new Point(26, 131);
            this._rbAsynchronousCaputureFile.Name = "_rbAsynchronousCaputureFile";
            this._rbAsynchronousCaputureFile.Size = new Size(168, 20);
            this._rbAsynchronousCaputureFile.TabIndex = 4;
            this._rbAsynchronousCaputureFile.Values.Text = "Asynchronous Capture File";
            // 
            // _rbSensorExplorerDataLogFile
            // 
            this._rbSensorExplorerDataLogFile.Checked = true;
            this._rbSensorExplorerDataLogFile.LabelStyle = LabelStyle.BoldControl;
            this._rbSensorExplorerDataLogFile.Location = new Point(26, 70);
            this._rbSensorExplorerDataLogFile.Name = "_rbSensorExplorerDataLogFile";
            this._rbSensorExplorerDataLogFile.Size = new Size(182, 20);
            this._rbSensorExplorerDataLogFile.TabIndex = 3;
            this._rbSensorExplorerDataLogFile.Values.Text = "Sensor Explorer Data Log File";
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.LabelStyle = LabelStyle.BoldControl;
            this.kryptonLabel2.Location = new Point(4, 43);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new Size(302, 20);
            this.kryptonLabel2.TabIndex = 2;
            this.kryptonLabel2.Values.Text = "Please select below the type of file you are importing.";
            // 
            // _lblImportFileLocation
            // 
            this._lblImportFileLocation.LabelStyle = LabelStyle.BoldControl;
            this._lblImportFileLocation.Location = new Point(74, 4);
            this._lblImportFileLocation.Name = "_lblImportFileLocation";
            this._lblImportFileLocation.Size = new Size(107, 20);
            this._lblImportFileLocation.TabIndex = 1;
            this._lblImportFileLocation.Values.Text = "C:\\filetoimport.txt";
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
            // _cmbAsyncInputSensor
            // 
            this._cmbAsyncInputSensor.DisplayMember = "Item1";
            this._cmbAsyncInputSensor.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cmbAsyncInputSensor.DropDownWidth = 144;
            this._cmbAsyncInputSensor.Location = new Point(199, 131);
            this._cmbAsyncInputSensor.Name = "_cmbAsyncInputSensor";
            this._cmbAsyncInputSensor.Size = new Size(144, 21);
            this._cmbAsyncInputSensor.TabIndex = 12;
            // 
            // SelectImportFileTypeView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "SelectImportFileTypeView";
            this.Size = new Size(750, 500);
            ((ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((ISupportInitialize)(this._cmbTorteDexInternalFormat)).EndInit();
            ((ISupportInitialize)(this._cmbAsyncInputSensor)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Shows or hides the three internal-format controls together; the getter reads only the
        /// radio button's visibility.
        /// </summary>
        public bool DisplayInternalOptions
        {
            get { return _rbTorteDexInternalFormat.Visible; }
            set
            {
                _rbTorteDexInternalFormat.Visible = value;
                _cmbTorteDexInternalFormat.Visible = value;
                _lblTorteDexInternalFormat.Visible = value;
            }
        }

        /// <summary>
        /// The path is held only as the label's text, so the getter returns whatever the label
        /// currently shows.
        /// </summary>
        public string ImportFilePath
        {
            get { return _lblImportFileLocation.Text; }
            set { _lblImportFileLocation.Text = value; }
        }

        public AsyncInputSensorType SelectedAsyncInputSensorType
        {
            // Takes Item2 of the selected tuple; the constructor sets index 0, so a sensor is
            // selected from the start.
            get { return (_cmbAsyncInputSensor.SelectedItem as Tuple<string, AsyncInputSensorType>).Item2; }
        }

        /// <summary>
        /// Checks the radio buttons in a fixed order and throws NotSupportedException when none is
        /// checked.
        /// </summary>
        public ImportFileType SelectedImportFileType
        {
            get
            {
                if (_rbSensorExplorerDataLogFile.Checked)
                {
                    return ImportFileType.SensorExplorerDataLog;
                }
                else if (_rbAsynchronousCaputureFile.Checked)
                {
                    return ImportFileType.AsynchronousCapture;
                }
                else if (_rbTorteDexInternalFormat.Checked)
                {
                    return ImportFileType.TorteDexInternal;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        public object SelectedTorteDexInternalFileType
        {
            // Returns the dictionary key of the chosen entry, not its description.
            get { return ((Tuple<string, object>) _cmbTorteDexInternalFormat.SelectedItem).Item2; }
        }

        public SelectImportFileTypeView(Dictionary<object, string> importFileTypesAndDescriptions)
        {
            InitializeComponent();

            // Each entry becomes a (description, key) tuple, so the combo displays the description
            // and SelectedTorteDexInternalFileType returns the key.
            foreach (var pair in importFileTypesAndDescriptions)
            {
                _cmbTorteDexInternalFormat.Items.Add(new Tuple<string, object>(pair.Value, pair.Key));
            }

            // Needs at least one dictionary entry. The handler is attached only after this
            // assignment, so the initial selection does not check the internal-format radio
            // button.
            _cmbTorteDexInternalFormat.SelectedIndex = 0;
            _cmbTorteDexInternalFormat.SelectedIndexChanged += CmbTorteDexInternalFormatSelectedIndexChanged;

            _cmbAsyncInputSensor.Items.Add(new Tuple<string, AsyncInputSensorType>("VN-100 Sensor", AsyncInputSensorType.Vn100));
            _cmbAsyncInputSensor.Items.Add(new Tuple<string, AsyncInputSensorType>("VN-200 Sensor", AsyncInputSensorType.Vn200));

            // The handler is attached after the default selection, so the data log radio button
            // stays checked at start-up.
            _cmbAsyncInputSensor.SelectedIndex = 0;
            _cmbAsyncInputSensor.SelectedIndexChanged += CmbAsyncInputSensorSelectedIndexChanged;
        }

        /// <summary>
        /// Choosing a sensor implies an asynchronous capture file, so that type becomes the
        /// selected one.
        /// </summary>
        private void CmbAsyncInputSensorSelectedIndexChanged(object sender, EventArgs e)
        {
            _rbAsynchronousCaputureFile.Checked = true;
        }

        /// <summary>
        /// Choosing an internal format implies the internal file type, so that radio button becomes
        /// checked.
        /// </summary>
        private void CmbTorteDexInternalFormatSelectedIndexChanged(object sender, EventArgs e)
        {
            _rbTorteDexInternalFormat.Checked = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
