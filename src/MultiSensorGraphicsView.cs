using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TorteDex.Gis;
using TorteDex.Maths.Kinematics;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Graphics;
using TorteDex.SensorExplorer.Views.Properties;
using vnse = TorteDex.SensorExplorer.Public;

namespace TorteDex.SensorExplorer.Views
{
    public class MultiSensorGraphicsView : DrawControl
    {
        private string _uniqueName = Guid.NewGuid().ToString();
        private string _pageName = "3D View";
        // Spritebatch for drawing
        private SpriteBatch _spriteBatch;
        private Texture2D _coordFrame;
        // attitudes to display
        private readonly List<Attitude> _attitudes = new List<Attitude>();
        private Thread _drawThread;
        private bool _keepRunning = true;
        private readonly vnse.GraphicsWindow _gw = new vnse.GraphicsWindow();
        private readonly vnse.WSensorAlignmentView _sav = new vnse.WSensorAlignmentView();
        private bool _disposed;

        /// <summary>
        /// Notifies any listeners of a property change
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The UniqueName of the page.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return _uniqueName;
            }

            set
            {
                _uniqueName = value;
                OnPropertyChanged("UniqueName");
            }
        }

        /// <summary>
        /// The name of the page to display on the tab.
        /// </summary>
        public string PageName
        {
            get
            {
                return _pageName;
            }

            set
            {
                _pageName = value;
                OnPropertyChanged("PageName");
            }
        }

        public System.Windows.Forms.Control DisplayableControl
        {
            get { return this; }
            // The control always exposes itself; assigning a different one throws
            // NotSupportedException.
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="MultiSensorGraphicsView"/> class.
        /// </summary>
        public MultiSensorGraphicsView(IHacks hacks)
        {
            _hacks = hacks;
            Projection = ProjectionType.Orthographic;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Size changes can arrive before Initialize has set up the graphics window; resizing
            // _sav then is skipped, and base.OnSizeChanged is skipped too.
            if (!_isInitialized)
                return;

            // The window is made current before resizing so the resize applies to this view's
            // graphics context.
            _gw.MakeCurrent();
            _sav.Resize(Size.Width, Size.Height);
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Whether to invert the orientation output
        /// </summary>
        public bool InvertOrientation
        {
            get;
            set;
        }

        /// <summary>
        /// Location of VN-IE on the GPS device data port
        /// </summary>
        public ExpressCardLocation LocationOfExpressCard
        {
            get;
            set;
        }

        /// <summary>
        /// Sets all the display to the specified attitudes.
        /// </summary>
        /// <param name="attitudes"></param>
        public void SetDisplayedAttitudes(IEnumerable<Attitude> attitudes)
        {
            // Draw copies this list under the same lock, so a frame sees either the old set or the
            // whole new one, never a half-filled list.
            lock (_attitudes)
            {
                // Replaces rather than appends: an empty sequence clears the display.
                _attitudes.Clear();
                _attitudes.AddRange(attitudes);
            }
        }

        /// <summary>
        /// If a <see cref="DataStream"/> is dragged in, allow the drag
        /// </summary>
        /// <param name="drgevent"></param>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // Only DataStream payloads show a Move cursor; anything else is refused.
            if (drgevent.Data.GetDataPresent(typeof(DataStream)))
                drgevent.Effect = DragDropEffects.Move;
            else
                drgevent.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Whether to display the projection orthographically or in perspective.
        /// </summary>
        public ProjectionType Projection
        {
            get;
            set;
        }

        public DisplayedObject DisplayedObject
        {
            get;
            set;
        }

        private readonly IHacks _hacks;

        /// <summary>
        /// Whether or not the form has been intitialized.
        /// </summary>
        protected bool _isInitialized;
        #region DrawControl implementation

        #region IDrawControl members

        override protected void OnCreateControl()
        {
            base.OnCreateControl();
        }

        protected override void Initialize()
        {
            _gw.Initialize(Handle);
            _sav.Initialize();

            _isInitialized = true;

            // The loop only invalidates the control and sleeps about 30 ms, asking for roughly 33
            // repaints a second; the drawing itself happens in Draw.
            _drawThread = new Thread(WorkerThread);
            _drawThread.Start();
        }

        private void LoadContent()
        {
        }

        private void WorkerThread()
        {
            // The flag is cleared by Dispose; the loop notices it only after its current sleep, so
            // it may call Invalidate once more after disposal starts.
            while (_keepRunning)
            {
                Invalidate();
                Thread.Sleep(30);
            }
        }

        #endregion

        /// <summary>
        /// Main drawing method.
        /// </summary>
        protected override void Draw()
        {
            // Paints before Initialize would touch an unprepared graphics window, so they draw
            // nothing.
            if (!_isInitialized)
                return;

            List<Attitude> attitudes;
            // Copy the readings under the lock so the render below works on a snapshot and
            // SetDisplayedAttitudes on another thread cannot change the list mid-loop.
            lock (_attitudes)
                attitudes = _attitudes.ToList();

            //update the graphics...
            var euler = new List<float>();
            foreach (var attitude in attitudes)
            {
                // Each attitude adds three floats in yaw, pitch, roll order, so two sensors give a
                // six-element array; _sav.SetRotations receives them in that order.
                euler.Add((float)attitude.AsYpr.Yaw);
                euler.Add((float)attitude.AsYpr.Pitch);
                euler.Add((float)attitude.AsYpr.Roll);
            }

            _sav.SetRotations(euler.ToArray());

            // Rendering is done between MakeCurrent and SwapBuffers so the frame goes to this
            // view's window.
            _gw.MakeCurrent();
            _sav.Render();

            _gw.SwapBuffers();
        }


        #region IDisposable Members

        /// <summary>
        /// Make sure any external resources held by the object are freed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls return at once, so base.Dispose runs only once.
            if (_disposed)
                return;

            // Stops the redraw loop; the thread is not joined here.
            _keepRunning = false;

            _disposed = true;
            base.Dispose(disposing);
        }

        #endregion

        #endregion


        /// <summary>
        /// Method called to notify listeners of a property change
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged(string propertyName)
        {
            // No listeners means no event is raised.
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
