/*
 * Adds a pair of calls that stop and restart screen updates of the rich text box through Win32
 * messages, so that text changes made between the two calls are not drawn one by one.
 * SuspendPainting saves the scroll position and event mask and turns redraw off. ResumePainting
 * restores both, turns redraw back on and invalidates the control. The _isPainting flag makes a
 * repeated call a no-op, so nested pairs do not count: the first ResumePainting restores painting.
 */
using ComponentFactory.Krypton.Toolkit;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TorteDex.SensorExplorer.Views.Terminal
{
    public class RichTextBoxExtended : KryptonRichTextBox
    { 
        private const int WM_USER = 0x0400;
        private const int WM_SETREDRAW = 11;
        private const int EM_GETEVENTMASK = (WM_USER + 59);
        private const int EM_SETEVENTMASK = (WM_USER + 69);
        private const int EM_GETSCROLLPOS = (WM_USER + 221);
        private const int EM_SETSCROLLPOS = (WM_USER + 222);

        /// <summary>
        /// Written by SuspendPainting and read back by ResumePainting; it has meaning only between
        /// the two calls.
        /// </summary>
        private Point _scrollPoint;
        private IntPtr _eventMask;
        private bool _isPainting = true;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int wMsg, int wParam, ref Point lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int wMsg, int wParam, IntPtr lParam);

        public void SuspendPainting()
        {
            if (_isPainting)
            {
                // Get Original Event Mask:
                SendMessage(Handle, EM_GETSCROLLPOS, 0, ref _scrollPoint);
                SendMessage(Handle, WM_SETREDRAW, 0, IntPtr.Zero);
                _eventMask = SendMessage(Handle, EM_GETEVENTMASK, 0, IntPtr.Zero);
                _isPainting = false;
            }
        }

        public void ResumePainting()
        {
            if (!_isPainting)
            {
                // The scroll position is restored while redraw is still off, so the view is shown
                // at the saved point.
                SendMessage(Handle, EM_SETSCROLLPOS, 0, ref _scrollPoint);
                // Set Original Event Mask:
                SendMessage(Handle, EM_SETEVENTMASK, 0, _eventMask);
                SendMessage(Handle, WM_SETREDRAW, 1, IntPtr.Zero);
                _isPainting = true;

                Invalidate();
            }
        }
    }
}
