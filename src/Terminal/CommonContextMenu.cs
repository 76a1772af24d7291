/*
 * Builds a context menu in which every leaf item ends by raising RequestInsertText with a string
 * for the subscriber to insert. Leaves tagged with a string raise it directly through
 * CommandClick. The Read... and Write... leaves are tagged with a SelectCommand.DisplayType; they
 * open a modal SelectCommand dialog, and that dialog's own RequestInsertText is relayed outward
 * under this menu. The Custom entry is created only by the constructor that receives custom
 * terminal commands, and it opens the dialog over those commands.
 */
using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Tools.Terminal;

// ReSharper disable once CheckNamespace
namespace TorteDex.SensorExplorer.Views.Terminal
{
    public class CommonContextMenu : KryptonContextMenu
    {
        /// <summary>
        /// Carries the text to insert. The menu never inserts anything itself, so no item has any
        /// effect unless a subscriber is attached.
        /// </summary>
        public event EventHandler<RequestInsertTextEventArgs> RequestInsertText;
        /// <summary>
        /// Stays null under the parameterless constructor, which also leaves out the Custom item,
        /// the only item that reads this field.
        /// </summary>
        private readonly ICustomTerminalCommands _customTerminalCommands;


        /// <summary>
        /// The top-level order is ASCII, VN-100, VN-200, Custom. All four are wrapped in one
        /// KryptonContextMenuItems group so they appear as a single block.
        /// </summary>
        public CommonContextMenu(ICustomTerminalCommands customTerminalCommands)
        {
            _customTerminalCommands = customTerminalCommands;

            var miAscii = SetupAsciiMenu();
            var miVn100 = SetupVn100Menu();
            var miVn200 = SetupVn200Menu();
            var miCustom = SetupCustomMenu();

            var items = new KryptonContextMenuItems(new[] { miAscii, miVn100, miVn200, miCustom });
            Items.Add(items);
        }


        /// <summary>
        /// Builds the same menu without the Custom entry, so _customTerminalCommands is never read
        /// here.
        /// </summary>
        public CommonContextMenu()
        {
            var miAscii = SetupAsciiMenu();
            var miVn100 = SetupVn100Menu();
            var miVn200 = SetupVn200Menu();

            var items = new KryptonContextMenuItems(new[] { miAscii, miVn100, miVn200 });
            Items.Add(items);
        }


        private KryptonContextMenuItem SetupCustomMenu()
        {
            // Has no Tag. Its click handler builds the dialog from _customTerminalCommands
            // instead.
            var custom = new KryptonContextMenuItem("Custom...");
            custom.Click += MiCustomClick;

            return custom;
        }


        /// <summary>
        /// Each Tag holds the literal control character to insert. ShortcutKeyDisplayString is only
        /// text shown beside the label.
        /// </summary>
        private KryptonContextMenuItem SetupAsciiMenu()
        {
            var ascii = new KryptonContextMenuItem("ASCII");
            var nl = new KryptonContextMenuItem("New Line");
            nl.ShortcutKeyDisplayString = "(NL, 0x12)";
            nl.Tag = "\n";
            nl.Click += CommandClick;
            var cr = new KryptonContextMenuItem("Carriage Return");
            cr.ShortcutKeyDisplayString = "(CR, 0x15)";
            cr.Tag = "\r";
            cr.Click += CommandClick;

            ascii.Items.Add(new KryptonContextMenuItems(new[] { nl, cr }));

            return ascii;
        }


        /// <summary>
        /// Two kinds of Tag share this submenu. Read... and Write... carry a
        /// SelectCommand.DisplayType and go to VnCmdClick, while the items under Other carry the
        /// command string and go to CommandClick. Moving an item to the other handler without
        /// changing its Tag type breaks that handler's cast.
        /// </summary>
        private KryptonContextMenuItem SetupVn100Menu()
        {
            var vn100 = new KryptonContextMenuItem("VN-100");
            var read = new KryptonContextMenuItem("Read...");
            read.ShortcutKeyDisplayString = "(VNRRG)";
            read.Tag = SelectCommand.DisplayType.Vn100ReadCommands;
            read.Click += VnCmdClick;
            var write = new KryptonContextMenuItem("Write...");
            write.ShortcutKeyDisplayString = "(VNWRG)";
            write.Tag = SelectCommand.DisplayType.Vn100WriteCommands;
            write.Click += VnCmdClick;
            var other = new KryptonContextMenuItem("Other");

            var wns = new KryptonContextMenuItem("Write Settings");
            wns.ShortcutKeyDisplayString = "(VNWNV)";
            // Inserted exactly as written. Nothing in this menu appends a line ending or any other
            // suffix.
            wns.Tag = "VNWNV";
            wns.Click += CommandClick;
            var rfs = new KryptonContextMenuItem("Restore Factory Settings");
            rfs.ShortcutKeyDisplayString = "(VNRFS)";
            rfs.Tag = "VNRFS";
            rfs.Click += CommandClick;
            var tar = new KryptonContextMenuItem("Tare");
            tar.ShortcutKeyDisplayString = "(VNTAR)";
            tar.Tag = "VNTAR";
            tar.Click += CommandClick;
            var pa = new KryptonContextMenuItem("Pause Async Data Output");
            pa.ShortcutKeyDisplayString = "(VNASY,0)";
            pa.Tag = "VNASY,0";
            pa.Click += CommandClick;
            var ra = new KryptonContextMenuItem("Resume Async Data Output");
            ra.ShortcutKeyDisplayString = "(VNASY,1)";
            ra.Tag = "VNASY,1";
            ra.Click += CommandClick;
            var rst = new KryptonContextMenuItem("Reset");
            rst.ShortcutKeyDisplayString = "(VNRST)";
            rst.Tag = "VNRST";
            rst.Click += CommandClick;

            // This parent has no Tag or Click handler. Only its two children insert text, and they
            // differ only in the trailing argument, 0 or 1.
            var kmd = new KryptonContextMenuItem("Known Magnetic Disturbance");
            kmd.ShortcutKeyDisplayString = "(VNKMD)";
            var kmdNo = new KryptonContextMenuItem("No disturbance is present");
            kmdNo.Tag = "VNKMD,0";
            kmdNo.Click += CommandClick;
            var kmdYes = new KryptonContextMenuItem("Disturbance is present");
            kmdYes.Tag = "VNKMD,1";
            kmdYes.Click += CommandClick;
            kmd.Items.Add(new KryptonContextMenuItems(new[] { kmdNo, kmdYes }));

            var kad = new KryptonContextMenuItem("Known Acceleration Disturbance");
            kad.ShortcutKeyDisplayString = "(VNKAD)";
            var kadNo = new KryptonContextMenuItem("No disturbance is present");
            kadNo.Tag = "VNKAD,0";
            kadNo.Click += CommandClick;
            var kadYes = new KryptonContextMenuItem("Disturbance is present");
            kadYes.Tag = "VNKAD,1";
            kadYes.Click += CommandClick;
            kad.Items.Add(new KryptonContextMenuItems(new[] { kadNo, kadYes }));

            var sgb = new KryptonContextMenuItem("Set Gyro Bias");
            sgb.ShortcutKeyDisplayString = "(VNSGB)";
            sgb.Tag = "VNSGB";
            sgb.Click += CommandClick;

            // The order of this array is the order shown under Other.
            other.Items.Add(new KryptonContextMenuItems(new[] { wns, rfs, tar, pa, ra, rst, kmd, kad, sgb }));

            vn100.Items.Add(new KryptonContextMenuItems(new[] { read, write, other }));

            return vn100;
        }


        /// <summary>
        /// Same layout as SetupVn100Menu, but with the VN-200 DisplayType values and a shorter
        /// Other list of five commands.
        /// </summary>
        private KryptonContextMenuItem SetupVn200Menu()
        {
            var vn200 = new KryptonContextMenuItem("VN-200");
            var read = new KryptonContextMenuItem("Read...");
            read.Tag = SelectCommand.DisplayType.Vn200ReadCommands;
            read.Click += VnCmdClick;
            var write = new KryptonContextMenuItem("Write...");
            write.Tag = SelectCommand.DisplayType.Vn200WriteCommands;
            write.Click += VnCmdClick;
            var other = new KryptonContextMenuItem("Other");

            var pa = new KryptonContextMenuItem("Pause Async Data Output");
            pa.ShortcutKeyDisplayString = "(VNASY,0)";
            pa.Tag = "VNASY,0";
            pa.Click += CommandClick;
            var ra = new KryptonContextMenuItem("Resume Async Data Output");
            ra.ShortcutKeyDisplayString = "(VNASY,1)";
            ra.Tag = "VNASY,1";
            ra.Click += CommandClick;
            var wns = new KryptonContextMenuItem("Write Settings");
            wns.ShortcutKeyDisplayString = "(VNWNV)";
            wns.Tag = "VNWNV";
            wns.Click += CommandClick;
            var rfs = new KryptonContextMenuItem("Restore Factory Settings");
            rfs.ShortcutKeyDisplayString = "(VNRFS)";
            rfs.Tag = "VNRFS";
            rfs.Click += CommandClick;
            var rst = new KryptonContextMenuItem("Reset");
            rst.ShortcutKeyDisplayString = "(VNRST)";
            rst.Tag = "VNRST";
            rst.Click += CommandClick;

            other.Items.Add(new KryptonContextMenuItems(new[] { pa, ra, wns, rfs, rst }));

            vn200.Items.Add(new KryptonContextMenuItems(new[] { read, write, other }));

            return vn200;
        }


        /// <summary>
        /// ShowDialog blocks until the dialog closes, so any text the dialog raises is relayed
        /// while it is still open. The dialog is disposed once ShowDialog returns.
        /// </summary>
        private void MiCustomClick(object sender, EventArgs e)
        {
            var sc = new SelectCommand(_customTerminalCommands);
            sc.RequestInsertText += SrcRequestInsertText;
            sc.ShowDialog();
            sc.Dispose();
        }


        /// <summary>
        /// Reads the enum back from the clicked item's Tag. Only the Read... and Write... items are
        /// wired to this handler, and each holds a DisplayType, so the unboxing cast matches.
        /// </summary>
        private void VnCmdClick(object sender, EventArgs e)
        {
            var dt = (SelectCommand.DisplayType)((sender as KryptonContextMenuItem).Tag);
            var sc = new SelectCommand(dt);
            sc.RequestInsertText += SrcRequestInsertText;
            sc.ShowDialog();
            sc.Dispose();
        }


        /// <summary>
        /// Re-raises the dialog's text with this menu as sender, so subscribers see one source
        /// whichever path produced the text.
        /// </summary>
        private void SrcRequestInsertText(object sender, RequestInsertTextEventArgs e)
        {
            OnRequestInsertText(e.InsertText);
        }

        /// <summary>
        /// Handles every string-tagged leaf by raising its Tag unchanged; for example, Pause Async
        /// Data Output raises "VNASY,0".
        /// </summary>
        private void CommandClick(object sender, EventArgs e)
        {
            var cmd = (sender as KryptonContextMenuItem).Tag as string;
            OnRequestInsertText(cmd);
        }


        /// <summary>
        /// When nothing is subscribed, the text is dropped without any error.
        /// </summary>
        private void OnRequestInsertText(string cmd)
        {
            if (RequestInsertText != null)
            {
                RequestInsertText(this, new RequestInsertTextEventArgs(cmd));
            }
        }
    }
}
