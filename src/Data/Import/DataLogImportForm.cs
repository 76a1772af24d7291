/*
 * Puts a DataImportView above Import and Cancel buttons. Import only raises RequestImport, and the
 * handler reads ImportView itself. Cancel has DialogResult.Cancel, so clicking it or pressing
 * Escape closes a modally shown form with that result.
 */
namespace TorteDex.SensorExplorer.Views.Data.Import
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;

    /// <summary>
    /// The Import Data Log dialog: the data import view, Import and Cancel.
    /// </summary>
    public class DataLogImportForm : KryptonForm
    {
        private KryptonPanel _panel;
        private KryptonButton _btnImport;
        private KryptonButton _btnCancel;

        public DataLogImportForm()
        {
            InitializeComponent();
        }

        public event EventHandler RequestImport;

        public DataImportView ImportView { get; private set; }

        private void BtnImportClick(object sender, EventArgs e)
        {
            if (RequestImport != null)
            {
                RequestImport(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            _panel = new KryptonPanel();
            ImportView = new DataImportView();
            _btnImport = new KryptonButton();
            _btnCancel = new KryptonButton();
            ((ISupportInitialize)_panel).BeginInit();
            _panel.SuspendLayout();
            SuspendLayout();

            _panel.Size = new Size(883, 566);
            _panel.Controls.Add(ImportView);
            _panel.Controls.Add(_btnImport);
            _panel.Controls.Add(_btnCancel);
            _panel.Dock = DockStyle.Fill;
            _panel.Name = "_panel";

            ImportView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ImportView.Location = new Point(0, 0);
            ImportView.Name = "ImportView";
            ImportView.Size = new Size(883, 522);
            ImportView.TabIndex = 0;

            _btnImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnImport.Location = new Point(685, 531);
            _btnImport.Name = "_btnImport";
            _btnImport.Size = new Size(90, 25);
            _btnImport.TabIndex = 1;
            _btnImport.Values.Text = "Import";
            _btnImport.Click += BtnImportClick;

            _btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new Point(781, 531);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(90, 25);
            _btnCancel.TabIndex = 2;
            _btnCancel.Values.Text = "Cancel";

            CancelButton = _btnCancel;
            ClientSize = new Size(883, 566);
            Controls.Add(_panel);
            MinimizeBox = false;
            Name = "DataLogImportForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Import Data Log";
            ((ISupportInitialize)_panel).EndInit();
            _panel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
