/*
 * A modal dialog for entering a custom command's name and the text it sends. The two properties
 * read and write the text boxes directly, so values set before the dialog is shown become its
 * starting text. The edited values are read back after the dialog closes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace TorteDex.SensorExplorer.Views.Terminal
{
    /// <summary>
    /// The dialog that names a custom command and the text it sends.
    /// </summary>
    public class AddEditCustomCommand : KryptonForm
    {
        private KryptonPanel _panel;
        private KryptonLabel _lblName;
        private KryptonTextBox _txtName;
        private KryptonLabel _lblCommand;
        private KryptonTextBox _txtCommand;
        private KryptonButton _btnOk;
        private KryptonButton _btnCancel;

        public AddEditCustomCommand()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nothing trims or checks this value. It is exactly what the box holds, including an empty
        /// string.
        /// </summary>
        public string CommandName
        {
            get { return _txtName.Text; }
            set { _txtName.Text = value; }
        }

        public string CommandToSend
        {
            get { return _txtCommand.Text; }
            set { _txtCommand.Text = value; }
        }

        private void InitializeComponent()
        {
            _panel = new KryptonPanel();
            _lblName = new KryptonLabel();
            _txtName = new KryptonTextBox();
            _lblCommand = new KryptonLabel();
            _txtCommand = new KryptonTextBox();
            _btnOk = new KryptonButton();
            _btnCancel = new KryptonButton();
            ((ISupportInitialize)_panel).BeginInit();
            _panel.SuspendLayout();
            SuspendLayout();

            _panel.Controls.Add(_lblName);
            _panel.Controls.Add(_txtName);
            _panel.Controls.Add(_lblCommand);
            _panel.Controls.Add(_txtCommand);
            _panel.Controls.Add(_btnOk);
            _panel.Controls.Add(_btnCancel);
            _panel.Dock = DockStyle.Fill;
            _panel.Name = "_panel";

            _lblName.Location = new Point(12, 15);
            _lblName.Name = "_lblName";
            _lblName.Values.Text = "Name:";

            _txtName.Location = new Point(110, 12);
            _txtName.Name = "_txtName";
            _txtName.Size = new Size(268, 23);
            _txtName.TabIndex = 0;

            _lblCommand.Location = new Point(12, 46);
            _lblCommand.Name = "_lblCommand";
            _lblCommand.Values.Text = "Command:";

            _txtCommand.Location = new Point(110, 43);
            _txtCommand.Name = "_txtCommand";
            _txtCommand.Size = new Size(268, 23);
            _txtCommand.TabIndex = 1;

            _btnOk.DialogResult = DialogResult.OK;
            _btnOk.Location = new Point(192, 80);
            _btnOk.Name = "_btnOk";
            _btnOk.Size = new Size(90, 25);
            _btnOk.TabIndex = 2;
            _btnOk.Values.Text = "OK";

            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new Point(288, 80);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(90, 25);
            _btnCancel.TabIndex = 3;
            _btnCancel.Values.Text = "Cancel";

            AcceptButton = _btnOk;
            CancelButton = _btnCancel;
            ClientSize = new Size(390, 117);
            Controls.Add(_panel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AddEditCustomCommand";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Custom Command";
            ((ISupportInitialize)_panel).EndInit();
            _panel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
