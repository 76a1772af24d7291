// Stand-in for TorteDex.SensorExplorer.Public.GraphicsWindow (the 3D renderer's window context):
// a GDI+ back buffer bound to a window (a control of this program, found by its handle).
// MakeCurrent selects it as the target of Render, SwapBuffers copies it onto the window.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorteDex.SensorExplorer.Public
{
    public class GraphicsWindow
    {
        [ThreadStatic]
        private static GraphicsWindow _current;

        private Control _window;
        private Bitmap _backBuffer;

        /// <summary>
        /// The window made current last on this thread, or null.
        /// </summary>
        internal static GraphicsWindow Current
        {
            get { return _current; }
        }

        /// <summary>
        /// The image the renderer draws into; sized to the window's client area at MakeCurrent.
        /// </summary>
        internal Bitmap BackBuffer
        {
            get { return _backBuffer; }
        }

        /// <summary>
        /// Binds this context to a window of this program.
        /// </summary>
        public void Initialize(IntPtr windowHandle)
        {
            _window = Control.FromHandle(windowHandle);
            if (_window == null)
                throw new ArgumentException("The handle is not a window of this program.", "windowHandle");
            MakeCurrent();
        }

        /// <summary>
        /// Makes this window the target of the following rendering on this thread.
        /// </summary>
        public void MakeCurrent()
        {
            if (_window == null)
                throw new InvalidOperationException("The graphics window is not initialized.");

            var size = new Size(Math.Max(1, _window.ClientSize.Width), Math.Max(1, _window.ClientSize.Height));
            if (_backBuffer == null || _backBuffer.Size != size)
            {
                if (_backBuffer != null)
                    _backBuffer.Dispose();
                _backBuffer = new Bitmap(size.Width, size.Height);
            }
            _current = this;
        }

        /// <summary>
        /// Shows the rendered frame in the window.
        /// </summary>
        public void SwapBuffers()
        {
            if (_backBuffer == null || _window.IsDisposed || !_window.IsHandleCreated)
                return;

            using (var g = _window.CreateGraphics())
                g.DrawImageUnscaled(_backBuffer, 0, 0);
        }
    }
}
