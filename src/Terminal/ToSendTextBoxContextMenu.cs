/*
 * Defines the event-args type that carries text to insert, and the send box's context menu with
 * Cut, Copy, Paste and two items that insert a new line or a carriage return. The clipboard items
 * act directly on the ToSendTextBox, while the insert items only raise RequestInsertText for a
 * subscriber to handle. Enabled states are computed once, in the constructor, from the selection
 * and clipboard contents at that moment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

// ReSharper disable once CheckNamespace
namespace TorteDex.SensorExplorer.Views.Terminal
{
    public class RequestInsertTextEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the exact string to insert, control characters included; for example, "\n" comes
        /// from the new line item.
        /// </summary>
        public string InsertText { get; set; }

        public RequestInsertTextEventArgs(string insertText)
        {
            InsertText = insertText;
        }
    }

    public class ToSendTextBoxContextMenu : KryptonContextMenu
    {
        public event EventHandler<RequestInsertTextEventArgs> RequestInsertText;

        /// <summary>
        /// The target of Cut, Copy and Paste. Its selection is read when the menu is built and
        /// again when an item is clicked.
        /// </summary>
        private readonly ToSendTextBox _toSendTextBox;

        public ToSendTextBoxContextMenu(ToSendTextBox toSendTextBox)
        {
            _toSendTextBox = toSendTextBox;

            SetupTopLevelMenu();
        }


        private void SetupTopLevelMenu()
        {
            var nl = new KryptonContextMenuItem("Insert New Line");
            nl.ShortcutKeyDisplayString = "(NL, 0x12)";
            nl.Tag = "\n";
            nl.Click += CommandClick;
            var cr = new KryptonContextMenuItem("Insert Carriage Return");
            cr.ShortcutKeyDisplayString = "(CR, 0x15)";
            cr.Tag = "\r";
            cr.Click += CommandClick;


            // The clipboard group comes first. The second group starts with a separator, so the
            // two insert items appear below a divider.
            KryptonContextMenuItemBase[] cutCopyPaste = SetupCutCopyPaseMenus();
            Items.Add(new KryptonContextMenuItems(cutCopyPaste));
            Items.Add(new KryptonContextMenuItems(new KryptonContextMenuItemBase[]{
                            new KryptonContextMenuSeparator(), nl, cr }));
        }

        private KryptonContextMenuItemBase[] SetupCutCopyPaseMenus()
        {
            var kcmiArray = new List<KryptonContextMenuItemBase>();

            var miCut = new KryptonContextMenuItem("Cut");
            miCut.Click += MiCutClick;
            var miCopy = new KryptonContextMenuItem("Copy");
            miCopy.Click += MiCopyClick;
            var miPaste = new KryptonContextMenuItem("Paste");
            miPaste.Click += MiPasteClick;
            // Cut and Copy share this selection test. Paste is judged separately, by the clipboard
            // alone.
            if (_toSendTextBox.SelectedText.Length == 0)
            {
                miCut.Enabled = false;
                miCopy.Enabled = false;
            }
            // check for anything text in the clipboard
            if (Clipboard.ContainsText(TextDataFormat.Text) == false &&
                Clipboard.ContainsText(TextDataFormat.UnicodeText) == false)
            {
                miPaste.Enabled = false;
            }
            kcmiArray.Add(miCut);
            kcmiArray.Add(miCopy);
            kcmiArray.Add(miPaste);

            return kcmiArray.ToArray();
        }


        /// <summary>
        /// The Tag is "\n" or "\r", and it is raised unchanged.
        /// </summary>
        private void CommandClick(object sender, EventArgs e)
        {
            var sendText = (sender as KryptonContextMenuItem).Tag as string;
            OnRequestInsertText(sendText);
        }

        /// <summary>
        /// Copies the selection first and then clears it through the box, so the text is already on
        /// the clipboard when it leaves the box.
        /// </summary>
        private void MiCutClick(object sender, System.EventArgs e)
        {
            string text = _toSendTextBox.SelectedText;
            Clipboard.SetText(text, System.Windows.Forms.TextDataFormat.Text);
            _toSendTextBox.ClearSelectedText();
        }


        private void MiCopyClick(object sender, System.EventArgs e)
        {
            string text = _toSendTextBox.SelectedText;
            Clipboard.SetText(text, System.Windows.Forms.TextDataFormat.Text);
        }

        /// <summary>
        /// Plain text is preferred when both formats are present. If the clipboard holds no text at
        /// click time, nothing is pasted, even though Paste was enabled when the menu was built.
        /// </summary>
        private void MiPasteClick(object sender, System.EventArgs e)
        {
            string text;
            if(Clipboard.ContainsText(TextDataFormat.Text) == true)
            {
                text = Clipboard.GetText(TextDataFormat.Text);
            }
            else if(Clipboard.ContainsText(TextDataFormat.UnicodeText) == true)
            {
                text = Clipboard.GetText(TextDataFormat.UnicodeText);
            }
            else
            {
                return;
            }

            // Reached only with text taken from one of the two formats checked above.
            _toSendTextBox.SetSelectedBackingText(text);
        }


        private void OnRequestInsertText(string cmd)
        {
            if (RequestInsertText != null)
            {
                RequestInsertText(this, new RequestInsertTextEventArgs(cmd));
            }
        }

    }
}
