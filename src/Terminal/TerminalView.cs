/*
 * The terminal page shows sent and received traffic and collects text to send. Received lines are
 * buffered and flushed by a 200 ms UI timer, while each sent line flushes the buffer before it is
 * written in blue. Send raises RequestSend instead of sending anything itself. Every right click
 * builds a fresh edit menu and disposes the previous one. The Insert menu lives as long as the
 * view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Tools.Terminal;

namespace TorteDex.SensorExplorer.Views.Terminal
{
    /// <summary>
    /// The terminal page: the output box shows what was sent (blue) and every line received, the input
    /// box holds the text to send, Insert offers the command menus and Send asks to send the input.
    /// </summary>
    /// <remarks>
    /// A sensor sends many lines a second, so received lines are written to the box a few times a second.
    /// </remarks>
    public class TerminalView : UserControl
    {
        private readonly CommonContextMenu _insertMenu;
        private readonly StringBuilder _received = new StringBuilder();
        /// <summary>
        /// System.Windows.Forms.Timer raises Tick on the UI thread, so at 200 ms the buffer is
        /// written to the box five times a second.
        /// </summary>
        private readonly Timer _writeTimer = new Timer { Interval = 200 };
        /// <summary>
        /// This field holds the last edit menu shown, kept so that the next right click or Dispose
        /// can free it.
        /// </summary>
        private KryptonContextMenu _editMenu;
        private RichTextBoxExtended _output;
        private KryptonPanel _panel;
        private ToSendTextBox _input;
        private KryptonButton _btnInsert;
        private KryptonButton _btnSend;

        public TerminalView(ICustomTerminalCommands customTerminalCommands)
        {
            InitializeComponent();
            _insertMenu = new CommonContextMenu(customTerminalCommands);
            _insertMenu.RequestInsertText += MenuRequestInsertText;
            _writeTimer.Tick += (s, e) => WriteReceived();
            _writeTimer.Start();
        }

        public event EventHandler<SingleValueEventArgs<string>> RequestSend;

        public void AppendSent(string text)
        {
            // Flushing first keeps the order of events. Without it, a sent line would appear above
            // received lines that arrived before it.
            WriteReceived();
            Write(Displayable(text) + "\n", Color.Blue);
        }

        public void AppendReceived(string line)
        {
            // This only buffers the line, so nothing appears until the next tick or the next
            // AppendSent. The timer reads and clears this same builder on the UI thread, so calls
            // must come from that thread too.
            _received.Append(Displayable(line)).Append('\n');
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _writeTimer.Dispose();
                _insertMenu.Dispose();
                // This field stays null until the first right click.
                if (_editMenu != null)
                {
                    _editMenu.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private static string Displayable(string text)
        {
            // Every character is replaced by its displayable string, and the pieces are joined in
            // their original order.
            return string.Concat(text.Select(TerminalSystem.GetDisplayableRepresentation));
        }

        private void WriteReceived()
        {
            // Skipping an empty buffer avoids a needless selection change and repaint on every
            // tick.
            if (_received.Length > 0)
            {
                Write(_received.ToString(), _output.ForeColor);
                _received.Clear();
            }
        }

        private void Write(string text, Color color)
        {
            // Moving an empty selection to the end before setting SelectionColor makes the
            // appended text take this color. Otherwise it would inherit the color at the caret's
            // position.
            _output.SelectionStart = _output.TextLength;
            _output.SelectionLength = 0;
            _output.SelectionColor = color;
            _output.AppendText(text);
            _output.Invalidate();
        }

        private void MenuRequestInsertText(object sender, RequestInsertTextEventArgs e)
        {
            // A null InsertText leaves the input unchanged, but focus still returns to it.
            if (e.InsertText != null)
            {
                _input.SetSelectedBackingText(e.InsertText);
            }
            _input.Focus();
        }

        /// <summary>
        /// The edit menus take their enabled items from the selection and the clipboard when built, so
        /// each right click builds a new one.
        /// </summary>
        private void ShowEditMenu(KryptonContextMenu menu, object caller)
        {
            // Disposing the previous menu first means at most one edit menu stays alive.
            if (_editMenu != null)
            {
                _editMenu.Dispose();
            }
            _editMenu = menu;
            _editMenu.Show(caller);
        }

        private void OutputMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ShowEditMenu(new TerminalBoxContextMenu(_output), _output);
            }
        }

        private void InputMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var menu = new ToSendTextBoxContextMenu(_input);
                // The input's own menu can also insert text, which is handled the same way as the
                // Insert menu.
                menu.RequestInsertText += MenuRequestInsertText;
                ShowEditMenu(menu, _input);
            }
        }

        private void BtnInsertClick(object sender, EventArgs e)
        {
            _insertMenu.Show(_btnInsert);
        }

        private void BtnSendClick(object sender, EventArgs e)
        {
            // When nothing is subscribed, clicking Send does nothing.
            if (RequestSend != null)
            {
                // This sends the input's backing text, the same text that SetSelectedBackingText
                // edits.
                RequestSend(this, new SingleValueEventArgs<string>(_input.GetBackingText()));
            }
        }

        private void InitializeComponent()
        {
            _output = new RichTextBoxExtended();
            _panel = new KryptonPanel();
            _input = new ToSendTextBox();
            _btnInsert = new KryptonButton();
            _btnSend = new KryptonButton();
            ((ISupportInitialize)_panel).BeginInit();
            _panel.SuspendLayout();
            SuspendLayout();

            _output.BackColor = Color.White;
            _output.Dock = DockStyle.Fill;
            _output.Font = new Font("Consolas", 9F);
            _output.Name = "_output";
            _output.ReadOnly = true;
            _output.TabIndex = 1;
            _output.WordWrap = false;
            _output.MouseUp += OutputMouseUp;

            _panel.Controls.Add(_input);
            _panel.Controls.Add(_btnInsert);
            _panel.Controls.Add(_btnSend);
            _panel.Dock = DockStyle.Bottom;
            _panel.Name = "_panel";
            _panel.Size = new Size(600, 34);

            _input.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _input.Font = new Font("Consolas", 9F);
            _input.Location = new Point(4, 5);
            _input.Multiline = false;
            _input.Name = "_input";
            _input.Size = new Size(396, 24);
            _input.TabIndex = 0;
            _input.MouseUp += InputMouseUp;

            _btnInsert.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnInsert.Location = new Point(406, 5);
            _btnInsert.Name = "_btnInsert";
            _btnInsert.Size = new Size(90, 24);
            _btnInsert.TabIndex = 1;
            _btnInsert.Values.Text = "Insert";
            _btnInsert.Click += BtnInsertClick;

            _btnSend.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnSend.Location = new Point(502, 5);
            _btnSend.Name = "_btnSend";
            _btnSend.Size = new Size(90, 24);
            _btnSend.TabIndex = 2;
            _btnSend.Values.Text = "Send";
            _btnSend.Click += BtnSendClick;

            Controls.Add(_output);
            Controls.Add(_panel);
            Name = "TerminalView";
            Size = new Size(600, 400);
            ((ISupportInitialize)_panel).EndInit();
            _panel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
