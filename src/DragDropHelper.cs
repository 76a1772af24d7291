using System.Drawing;
using System.Windows.Forms;

namespace TorteDex.SensorExplorer.Views
{
    /// <summary>
    /// Shows the image of the dragged item beside the mouse pointer while a drag lasts (offset
    /// from the pointer, so the image never covers the drop target).
    /// </summary>
    public class DragDropHelper
    {
        private Form _dragImageWindow;
        private Point _hotSpot;

        public ImageList ImageList { get; set; }

        public void StartDrag(int imageIndex, int x, int y)
        {
            CompleteDrag();
            if (ImageList == null || imageIndex < 0 || imageIndex >= ImageList.Images.Count) return;
            _hotSpot = new Point(x, y);
            _dragImageWindow = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.Manual,
                Size = ImageList.ImageSize,
                BackgroundImage = ImageList.Images[imageIndex],
                Opacity = 0.7
            };
            DragDrop();
            _dragImageWindow.Show();
        }

        /// <summary>
        /// Moves the image to the mouse pointer.
        /// </summary>
        public void DragDrop()
        {
            if (_dragImageWindow == null) return;
            var position = Control.MousePosition;
            _dragImageWindow.Location = new Point(position.X + _hotSpot.X, position.Y + _hotSpot.Y);
        }

        public void CompleteDrag()
        {
            if (_dragImageWindow == null) return;
            _dragImageWindow.Close();
            _dragImageWindow = null;
        }
    }
}
