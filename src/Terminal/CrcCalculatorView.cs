/*
 * A small tool window that shows the 8-bit XOR checksum and the 16-bit CRC of the typed text. Both
 * values are recomputed on every keystroke by one TextChanged handler. The constructor runs that
 * handler once so the results are filled in from the start.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.Devices;
using TorteDex.SensorExplorer.Model.Tools.Terminal;

namespace TorteDex.SensorExplorer.Views.Terminal
{
    /// <summary>
    /// The CRC calculator: the 8-bit XOR checksum and the 16-bit CRC of the text typed, in hex.
    /// </summary>
    public class CrcCalculatorView : KryptonForm
    {
        private KryptonPanel _panel;
        private KryptonLabel _lblText;
        private KryptonTextBox _txtText;
        private KryptonLabel _lblChecksum;
        private KryptonTextBox _txtChecksum;
        private KryptonLabel _lblCrc;
        private KryptonTextBox _txtCrc;
        private KryptonButton _btnClose;

        public CrcCalculatorView()
        {
            InitializeComponent();
            // Without this call both result boxes would stay blank until the first keystroke. For
            // empty text the checksum shows "00", because the XOR starts at 0 and no characters
            // change it.
            TextTextChanged(this, EventArgs.Empty);
        }

        private void TextTextChanged(object sender, EventArgs e)
        {
            // Each character is cast to a byte before the XOR, so "AB" gives 0x41 ^ 0x42 = 0x03,
            // which is shown as "03".
            _txtChecksum.Text = VnDevice.ComputeChecksum(_txtText.Text);
            // "X4" pads the value to at least four upper-case hex digits, so 0x1A is shown as
            // "001A".
            _txtCrc.Text = TerminalSystem.ComputeCrc16(_txtText.Text).ToString("X4");
        }

        private void InitializeComponent()
        {
            _panel = new KryptonPanel();
            _lblText = new KryptonLabel();
            _txtText = new KryptonTextBox();
            _lblChecksum = new KryptonLabel();
            _txtChecksum = new KryptonTextBox();
            _lblCrc = new KryptonLabel();
            _txtCrc = new KryptonTextBox();
            _btnClose = new KryptonButton();
            ((ISupportInitialize)_panel).BeginInit();
            _panel.SuspendLayout();
            SuspendLayout();

            _panel.Controls.Add(_lblText);
            _panel.Controls.Add(_txtText);
            _panel.Controls.Add(_lblChecksum);
            _panel.Controls.Add(_txtChecksum);
            _panel.Controls.Add(_lblCrc);
            _panel.Controls.Add(_txtCrc);
            _panel.Controls.Add(_btnClose);
            _panel.Dock = DockStyle.Fill;
            _panel.Name = "_panel";

            _lblText.Location = new Point(12, 15);
            _lblText.Name = "_lblText";
            _lblText.Values.Text = "Text:";

            _txtText.Font = new Font("Consolas", 9F);
            _txtText.Location = new Point(130, 12);
            _txtText.Name = "_txtText";
            _txtText.Size = new Size(298, 23);
            _txtText.TabIndex = 0;
            _txtText.TextChanged += TextTextChanged;

            _lblChecksum.Location = new Point(12, 46);
            _lblChecksum.Name = "_lblChecksum";
            _lblChecksum.Values.Text = "Checksum (8-bit):";

            _txtChecksum.Font = new Font("Consolas", 9F);
            _txtChecksum.Location = new Point(130, 43);
            _txtChecksum.Name = "_txtChecksum";
            _txtChecksum.ReadOnly = true;
            _txtChecksum.Size = new Size(80, 23);
            _txtChecksum.TabIndex = 1;

            _lblCrc.Location = new Point(12, 77);
            _lblCrc.Name = "_lblCrc";
            _lblCrc.Values.Text = "CRC (16-bit):";

            _txtCrc.Font = new Font("Consolas", 9F);
            _txtCrc.Location = new Point(130, 74);
            _txtCrc.Name = "_txtCrc";
            _txtCrc.ReadOnly = true;
            _txtCrc.Size = new Size(80, 23);
            _txtCrc.TabIndex = 2;

            _btnClose.DialogResult = DialogResult.Cancel;
            _btnClose.Location = new Point(338, 108);
            _btnClose.Name = "_btnClose";
            _btnClose.Size = new Size(90, 25);
            _btnClose.TabIndex = 3;
            _btnClose.Values.Text = "Close";

            CancelButton = _btnClose;
            ClientSize = new Size(440, 145);
            Controls.Add(_panel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CrcCalculatorView";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "CRC Calculator";
            ((ISupportInitialize)_panel).EndInit();
            _panel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
