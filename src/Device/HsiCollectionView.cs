/*
 * Collects magnetic values for a hard/soft iron calibration. The constructor subscribes to the
 * magnetic stream, and each batch the stream raises adds its Vector3 values to Samples. Once the
 * form is shown, a stopwatch and a 200 ms timer drive the progress display. When the elapsed time
 * reaches CollectionTime, the tick sets DialogResult to OK, which closes a modally shown form.
 * Closing by either route disposes the timer and unsubscribes from the stream, so Samples stops
 * growing after close.
 */
namespace TorteDex.SensorExplorer.Views.Device
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
    using Maths.LinearAlgebra;
    using Model;

    /// <summary>
    /// The dialog that collects a sensor's magnetic values for a hard/soft iron calibration while
    /// the user turns the sensor. It closes with OK when the collection time is over, or with
    /// Cancel.
    /// </summary>
    public class HsiCollectionView : KryptonForm
    {
        private readonly DataStream _magnetic;
        private readonly List<Vector3> _samples = new List<Vector3>();
        private readonly Stopwatch _clock = new Stopwatch();
        private KryptonPanel _panel;
        private KryptonLabel _lblInstructions;
        private KryptonLabel _lblProgress;
        private ProgressBar _progressBar;
        private KryptonButton _btnCancel;
        private Timer _timer;

        public HsiCollectionView(DataStream magnetic, TimeSpan collectionTime)
        {
            _magnetic = magnetic;
            CollectionTime = collectionTime;
            InitializeComponent();
            _magnetic.TimedDataAppended += MagneticTimedDataAppended;
        }

        public TimeSpan CollectionTime { get; set; }

        /// <summary>
        /// The magnetic values collected so far.
        /// </summary>
        public IList<Vector3> Samples
        {
            get { return _samples; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The clock starts only when the form is first shown, so time spent building the form
            // does not count toward CollectionTime.
            _clock.Start();
            _timer.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _timer.Dispose();
            _magnetic.TimedDataAppended -= MagneticTimedDataAppended;
            base.OnFormClosed(e);
        }

        private void MagneticTimedDataAppended(object sender, TimedDataAppendedEventArgs e)
        {
            // OfType drops any value in the batch that is not a Vector3.
            _samples.AddRange(e.YValues.OfType<Vector3>());
        }

        private void TimerTick(object sender, EventArgs e)
        {
            // This is the share of the collection time that has passed, capped at 1. With 30 s set
            // and 12 s elapsed it is 0.4, so the bar shows 40 and the label 18 s left. At 29.3 s
            // the bar shows 97 and the label ceil(0.7) = 1 s left.
            var share = Math.Min(1, _clock.Elapsed.TotalMilliseconds / CollectionTime.TotalMilliseconds);
            _progressBar.Value = (int)(share * 100);
            _lblProgress.Values.Text = _samples.Count + " samples, " + Math.Max(0, Math.Ceiling((CollectionTime - _clock.Elapsed).TotalSeconds)) + " s left";
            if (share >= 1)
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            _panel = new KryptonPanel();
            _lblInstructions = new KryptonLabel();
            _lblProgress = new KryptonLabel();
            _progressBar = new ProgressBar();
            _btnCancel = new KryptonButton();
            _timer = new Timer();
            ((ISupportInitialize)_panel).BeginInit();
            _panel.SuspendLayout();
            SuspendLayout();

            _panel.Controls.Add(_lblInstructions);
            _panel.Controls.Add(_lblProgress);
            _panel.Controls.Add(_progressBar);
            _panel.Controls.Add(_btnCancel);
            _panel.Dock = DockStyle.Fill;
            _panel.Name = "_panel";

            _lblInstructions.Location = new Point(12, 12);
            _lblInstructions.Name = "_lblInstructions";
            _lblInstructions.Values.Text = "Turn the sensor slowly through as many directions as you can.";

            _lblProgress.Location = new Point(12, 40);
            _lblProgress.Name = "_lblProgress";
            _lblProgress.Values.Text = "0 samples";

            _progressBar.Location = new Point(12, 66);
            _progressBar.Name = "_progressBar";
            _progressBar.Size = new Size(376, 20);

            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new Point(298, 98);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(90, 25);
            _btnCancel.TabIndex = 0;
            _btnCancel.Values.Text = "Cancel";

            _timer.Interval = 200;
            _timer.Tick += TimerTick;

            CancelButton = _btnCancel;
            ClientSize = new Size(400, 135);
            Controls.Add(_panel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "HsiCollectionView";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Hard/Soft Iron Calibration";
            ((ISupportInitialize)_panel).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
