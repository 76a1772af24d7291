using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace TorteDex.Windows.Controls
{
    public class FileLocation : UserControl
    {
        #region Fields

        private IContainer components;
        private KryptonPanel kryptonPanel1;
        private TableLayoutPanel tableLayoutPanel1;
        private KryptonButton _specifyFileLocButton;
        private KryptonTextBox _tbFileLocation;

        #endregion

        #region Constructor

        public FileLocation()
        {
            InitializeComponent();

            BrowseType = FileBrowse.SaveAs;
        }

        #endregion

        #region Properties

        #region Public Properties

        public FileBrowse BrowseType { get; set; }

        public string DefaultSaveExtension { get; set; }

        public String FileFilter { get; set; }

        #endregion

        #region Accessors

        public string SelectedFileLocation
        {
            set { _tbFileLocation.Text = value; }
            get { return _tbFileLocation.Text; }
        }

        #endregion
        #endregion

        #region Event Handlers

        private void SpecifyFileLocButtonClick(object sender, EventArgs e)
        {
            if (BrowseType == FileBrowse.SaveAs)
            {
                using (var fbd = new SaveFileDialog())
                {
                    if (DefaultSaveExtension != null)
                    {
                        fbd.DefaultExt = DefaultSaveExtension;
                    }

                    if (FileFilter != null)
                    {
                        fbd.Filter = FileFilter;
                    }

                    if (fbd.ShowDialog() != DialogResult.OK) return;

                    _tbFileLocation.Text = fbd.FileName;
                }
            }
            else if (BrowseType == FileBrowse.Open)
            {
                using (var dlg = new OpenFileDialog())
                {
                    if (dlg.ShowDialog() != DialogResult.OK) return;

                    _tbFileLocation.Text = dlg.FileName;
                }
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region Component Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            kryptonPanel1 = new KryptonPanel();
            tableLayoutPanel1 = new TableLayoutPanel();
            _specifyFileLocButton = new KryptonButton();
            _tbFileLocation = new KryptonTextBox();
            ((ISupportInitialize)kryptonPanel1).BeginInit();
            kryptonPanel1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // kryptonPanel1
            // 
            kryptonPanel1.AutoSize = true;
            kryptonPanel1.Controls.Add(tableLayoutPanel1);
            kryptonPanel1.Dock = DockStyle.Fill;
            kryptonPanel1.Location = new Point(0, 0);
            kryptonPanel1.Name = "kryptonPanel1";
            kryptonPanel1.Size = new Size(290, 21);
            kryptonPanel1.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.BackColor = Color.Transparent;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(_specifyFileLocButton, 1, 0);
            tableLayoutPanel1.Controls.Add(_tbFileLocation, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Top;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(290, 20);
            tableLayoutPanel1.TabIndex = 2;
            // 
            // _specifyFileLocButton
            // 
            _specifyFileLocButton.Location = new Point(270, 0);
            _specifyFileLocButton.Margin = new Padding(3, 0, 0, 0);
            _specifyFileLocButton.Name = "_specifyFileLocButton";
            _specifyFileLocButton.Size = new Size(20, 20);
            _specifyFileLocButton.StateCommon.Content.Padding = new Padding(-1, -2, -1, -2);
            _specifyFileLocButton.TabIndex = 2;
            _specifyFileLocButton.Values.Text = "...";
            _specifyFileLocButton.Click += SpecifyFileLocButtonClick;
            // 
            // _tbFileLocation
            // 
            _tbFileLocation.Dock = DockStyle.Fill;
            _tbFileLocation.Location = new Point(0, 0);
            _tbFileLocation.Margin = new Padding(0);
            _tbFileLocation.Name = "_tbFileLocation";
            _tbFileLocation.Size = new Size(267, 20);
            _tbFileLocation.TabIndex = 3;
            // 
            // FileLocation
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(kryptonPanel1);
            Name = "FileLocation";
            Size = new Size(290, 21);
            ((ISupportInitialize)kryptonPanel1).EndInit();
            kryptonPanel1.ResumeLayout(false);
            kryptonPanel1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Enumerations

        public enum FileBrowse
        {
            SaveAs,
            Open,
        }

        #endregion

    }
}
