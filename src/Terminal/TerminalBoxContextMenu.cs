/*
 * Builds a one-item context menu whose Copy entry puts the rich text box's selected text on the
 * clipboard as plain text. Whether Copy is enabled is decided once, from the selection as it
 * stands when the menu is constructed.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

// ReSharper disable once CheckNamespace
namespace TorteDex.SensorExplorer.Views.Terminal
{
    public class TerminalBoxContextMenu : KryptonContextMenu
    {
        private readonly KryptonRichTextBox _richTextBox;

        public TerminalBoxContextMenu(KryptonRichTextBox richTextBox)
        {
            _richTextBox = richTextBox;
            SetupTopLevelMenu();
        }
        
        private void SetupTopLevelMenu()
        {
            KryptonContextMenuItemBase[] cutCopyPaste = SetupCutCopyPaseMenus();
            Items.Add(new KryptonContextMenuItems(cutCopyPaste));
        }

        private KryptonContextMenuItemBase[] SetupCutCopyPaseMenus()
        {
            var kcmiArray = new List<KryptonContextMenuItemBase>();

            var miCopy = new KryptonContextMenuItem("Copy");
            miCopy.Click += MiCopyClick;
            // An empty selection disables Copy, which keeps MiCopyClick from passing an empty
            // string to Clipboard.SetText, a call that rejects empty text.
            if(_richTextBox.SelectedText.Length == 0)
            {
                miCopy.Enabled = false;
            }
            kcmiArray.Add(miCopy);

            return kcmiArray.ToArray();
        }


        private void MiCopyClick(object sender, System.EventArgs e)
        {
            string text = _richTextBox.SelectedText;
            Clipboard.SetText(text, System.Windows.Forms.TextDataFormat.Text);
        }

    }
}
