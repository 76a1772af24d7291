using System;
using System.Windows.Forms;

namespace TorteDex.SensorExplorer.Views
{
    /// <summary>
    /// A control that a renderer draws into directly: Initialize runs once the window exists and
    /// Draw on each paint. It is not double-buffered, so the renderer's picture stays on screen.
    /// </summary>
    public abstract class DrawControl : Control
    {
        protected DrawControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque, true);
        }

        protected abstract void Initialize();

        protected abstract void Draw();

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Initialize();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw();
        }
    }
}
