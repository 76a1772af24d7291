/*
 * Shows the last import-wizard page: fixed labels plus the imported file's path, which the caller
 * sets through ImportFilePath.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace TorteDex.SensorExplorer.Views.Data.ImportWizard
{
    /// <summary>
    /// The last wizard page: the file was imported as a new data set.
    /// </summary>
    public class ImportFinishedView : UserControl
    {
        #region Designer

        private KryptonPanel kryptonPanel1;
        private KryptonLabel kryptonLabel1;
        private KryptonLabel _lblImportFileLocation;
        private KryptonLabel kryptonLabel2;

        private void InitializeComponent()
        {
            this.kryptonPanel1 = new KryptonPanel();
            this.kryptonLabel1 = new KryptonLabel();
            this._lblImportFileLocation = new KryptonLabel();
            this.kryptonLabel2 = new KryptonLabel();
            ((ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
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
            this.kryptonLabel2.Values.Text = "The import has finished: the file is now a data set in the DataSets folder.";
            // 
            // ImportFinishedView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "ImportFinishedView";
            this.Size = new Size(750, 500);
            ((ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        public ImportFinishedView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only: it fills the label next to "Import File:".
        /// </summary>
        public string ImportFilePath
        {
            set { _lblImportFileLocation.Text = value; }
        }
    }
}
