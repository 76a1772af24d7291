using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TorteDex.SensorExplorer.Views.Projects
{
    /// <summary>
    /// The project tree: a double-buffered TreeView.
    /// </summary>
    public class TreeViewEnhanced : TreeView
    {
        public TreeViewEnhanced()
        {
            DoubleBuffered = true;
        }
    }

    internal static class Win32
    {
        /// <summary>
        /// The header of a WM_NOTIFY message.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct NMHDR
        {
            public System.IntPtr hwndFrom;
            public System.IntPtr idFrom;
            public int code;
        }
    }
}
