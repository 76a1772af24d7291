/*
 * Builds one WinForms tool strip that drives both live and playback data, with play, stop, record,
 * a live pause/resume clock, a tare split button and a Live/Playback mode box. Clicks never change
 * the model directly; each raises a Request event for a listener to act on. Enabled state,
 * tooltips and images are recomputed by SyncToolbarItems whenever the data system, data logger or
 * playback object reports a relevant PropertyChanged, so the strip follows the model rather than
 * its own clicks. The constructor subscribes to the three model objects, builds the items and runs
 * one sync so the first display matches the current state.
 */
using System;
using System.Windows.Forms;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.ProgramSystem;
using TorteDex.SensorExplorer.Views.Properties;

namespace TorteDex.SensorExplorer.Views.ToolStrips
{
    /// <summary>
    /// The built strip is exposed through ToolStripControl; the host places it and subscribes to
    /// the Request events.
    /// </summary>
    public class ToolStripView : IToolStripView
    {
        //The Rationale for a having single ToolBar that handles live and playback data source is due to multiple factors
        //First: I disagree with many who feel that there should be a separate live model for all sensors streaming source and a playback model
        //       since the SE has an even 'driven' model so it is very easy to have another event source (e.g. data playback) set the
        //       application into play mode. This is a bit different than other applications that are constantly polling the sensor
        //       and keeping a history of the data(think capturing time-series data to plot e.g. twitter tweets as a time series).
        //All in all use cases for having a combined ToolStrip and the advantages of having one make more sense than having the
        //5 different options for play/pause/record/display data for live and playback sources
        
        #region Events

        public event EventHandler RequestTareCurrentSensor;
        public event EventHandler RequestTareAllSensors;
        public event EventHandler RequestStartDataPlayback;
        public event EventHandler RequestStopDataPlayback;
        public event EventHandler RequestStopDataLogging;
        public event EventHandler RequestStartDataLogging;
        /// <summary>
        /// Carries DataMode.Live for combo index 0 and DataMode.Playback for any other index.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<DataMode>> RequestChangeDataMode;
        /// <summary>
        /// Which of the pause and resume requests is raised depends on IsLiveDataPaused at the
        /// moment of the click, not on the clock button's current image.
        /// </summary>
        public event EventHandler RequestPauseLiveData;
        public event EventHandler RequestResumeLiveData;
        
        #endregion

        #region Private Members
        private ToolStripMenuItem _tsiPlay;
        private ToolStripMenuItem _tsiRecord;
        private ToolStripMenuItem _tsiStop;
        private ToolStripComboBox _tsiDataMode;
        private ToolStripSplitButton _tsiTare;
        private ToolStripMenuItem _tsiTareCurrentSensor;
        private ToolStripMenuItem _tsiTareAllSensors;
        private ToolStripMenuItem _tsiStartStopTime;

        /// <summary>
        /// The three model objects are read to choose which request to raise and to sync the items,
        /// and each keeps a PropertyChanged subscription to this view.
        /// </summary>
        private readonly IDataSystem _dataSystem;
        private readonly IDataLogger _dataLogger;
        private readonly ISimplePlayback _simplePlayback;

        #endregion

        #region Construction

        public ToolStripView(IDataSystem dataSystem, IDataLogger dataLogger, ISimplePlayback simplePlayback)
        {
            _simplePlayback = simplePlayback;
            _dataSystem = dataSystem;
            _dataLogger = dataLogger;

            _dataSystem.PropertyChanged += DataSystemPropertyChanged;
            _dataLogger.PropertyChanged += DataLoggerPropertyChanged;
            _simplePlayback.PropertyChanged += SimplePlaybackPropertyChanged;

            // InitializeToolbar must run before SyncToolbarItems, which dereferences every item
            // field it creates.
            InitializeToolbar();
            SyncToolbarItems();
        }

        /// <summary>
        /// Only CurrentMode matters here, since it decides whether Stop or Record and Play are
        /// enabled in Live mode; other logger properties are ignored.
        /// </summary>
        private void DataLoggerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "CurrentMode":
                    SyncToolbarItems();
                    break;
            }
        }

        private void SimplePlaybackPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // When called from a thread other than the one owning the strip, BeginInvoke re-posts
            // this same handler with the same arguments onto the owning thread and returns, so the
            // switch below runs only on that thread.
            if (ToolStripControl.InvokeRequired)
            {
                ToolStripControl.BeginInvoke(new System.ComponentModel.PropertyChangedEventHandler(SimplePlaybackPropertyChanged),
                                sender, e);
                return;
            }

            switch (e.PropertyName)
            {
                // State decides Play and Record versus Stop in Playback mode, and
                // LoadedPlaybackData decides whether Play can be enabled at all.
                case "State":
                case "LoadedPlaybackData":
                    SyncToolbarItems();
                    break;
            }


        }

        #endregion

        #region Event Handling
        
        /// <summary>
        /// Choosing a drop-down entry makes it the split button's default action and then runs it
        /// at once through PerformButtonClick, so a later click on the main button repeats the same
        /// tare.
        /// </summary>
        private void TsiTareAllSensorsClick(object sender, EventArgs e)
        {

            UpdateMainTareButtonWithMenuItem(_tsiTareAllSensors);
            _tsiTare.PerformButtonClick();

        }

        /// <summary>
        /// Same pattern as TsiTareAllSensorsClick, for the current sensor.
        /// </summary>
        private void TsiTareCurrentSensorClick(object sender, EventArgs e)
        {

            UpdateMainTareButtonWithMenuItem(_tsiTareCurrentSensor);
            _tsiTare.PerformButtonClick();

        }

        /// <summary>
        /// Dispatches on the split button's Tag, which always holds one of the two tare menu items;
        /// it is set only by UpdateMainTareButtonWithMenuItem and starts as the current-sensor
        /// item.
        /// </summary>
        private void TsiTareButtonClick(object sender, EventArgs e)
        {

            if (_tsiTare.Tag == _tsiTareCurrentSensor)
            {
                if (RequestTareCurrentSensor != null)
                    RequestTareCurrentSensor(this, EventArgs.Empty);
            }
            else if (_tsiTare.Tag == _tsiTareAllSensors)
            {
                if (RequestTareAllSensors != null)
                    RequestTareAllSensors(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Copies the chosen item's image and tooltip onto the main button and stores the item
        /// itself in Tag, which TsiTareButtonClick compares by reference.
        /// </summary>
        private void UpdateMainTareButtonWithMenuItem(ToolStripMenuItem mi)
        {
            _tsiTare.Image = mi.Image;
            _tsiTare.Tag = mi;
            _tsiTare.ToolTipText = mi.ToolTipText;
        }

        #endregion

        public ToolStrip ToolStripControl { get; private set; }

        #region Private Methods

        /// <summary>
        /// Creates the strip with its grip hidden and builds every item; the order of the AddRange
        /// array is the left-to-right order on screen.
        /// </summary>
        private void InitializeToolbar()
        {
            ToolStripControl = new ToolStrip();
            ToolStripControl.GripStyle = ToolStripGripStyle.Hidden;


            #region Item Creation
            _tsiPlay = new ToolStripMenuItem();
            _tsiPlay.Image = Resources.Play;
            _tsiPlay.ToolTipText = "Start Data Playback";
            _tsiPlay.Click += TsiPlayClick;

            // Stop gets no tooltip here; SyncToolbarItems sets it to match the data mode.
            _tsiStop = new ToolStripMenuItem();
            _tsiStop.Image = Resources.Stop;
            _tsiStop.Click += TsiStopClick;

            _tsiRecord = new ToolStripMenuItem();
            _tsiRecord.Image = Resources.Record;
            _tsiRecord.ToolTipText = "Start Recording Data";
            _tsiRecord.Click += TsiRecordClick;

            // Neither image nor tooltip is set here; SyncToolbarItems picks them from
            // IsLiveDataPaused.
            _tsiStartStopTime = new ToolStripMenuItem();
            _tsiStartStopTime.Click += TsiStartStopTimeClick;

            _tsiTareCurrentSensor = new ToolStripMenuItem("Tare Current Sensor");
            _tsiTareCurrentSensor.Image = Resources.Star;
            _tsiTareCurrentSensor.ToolTipText = "Tare Current Sensor";
            _tsiTareCurrentSensor.Click += TsiTareCurrentSensorClick;

            _tsiTareAllSensors = new ToolStripMenuItem("Tare All Sensors");
            _tsiTareAllSensors.Image = Resources.StarWithA;
            _tsiTareAllSensors.ToolTipText = "Tare All Sensors";
            _tsiTareAllSensors.Click += TsiTareAllSensorsClick;

            _tsiTare = new ToolStripSplitButton();
            _tsiTare.DropDownItems.AddRange(new ToolStripItem[] { _tsiTareCurrentSensor, _tsiTareAllSensors });
            _tsiTare.ButtonClick += TsiTareButtonClick;
            // Makes tare-current-sensor the initial default action of the split button.
            UpdateMainTareButtonWithMenuItem(_tsiTareCurrentSensor);
            
            _tsiDataMode = new ToolStripComboBox();
            _tsiDataMode.DropDownStyle = ComboBoxStyle.DropDownList;
            _tsiDataMode.Items.AddRange(new string[] { "Live", "Playback" });
            // Index 0 is Live and 1 is Playback, a mapping shared with
            // TsiDataModeSelectedIndexChanged and SyncToolbarItems.
            _tsiDataMode.SelectedIndex = 0;
            _tsiDataMode.ToolTipText = "Data Display Mode";
            // The handler is attached after index 0 is set, so the initial selection raises no
            // request.
            _tsiDataMode.SelectedIndexChanged += TsiDataModeSelectedIndexChanged;
            #endregion

            ToolStripControl.Items.AddRange(new ToolStripItem[]
                                         {
                                             _tsiPlay,
                                             _tsiStop,
                                             _tsiRecord,
                                             _tsiStartStopTime,
                                             new ToolStripSeparator(),
                                             _tsiTare,
                                             new ToolStripSeparator(),
                                             _tsiDataMode,
                                         });
        }

        private void TsiStartStopTimeClick(object sender, EventArgs e)
        {
            // Toggles by asking the model rather than tracking state in the view; the new image
            // arrives later through DataSystemPropertyChanged.
            if (_dataSystem.IsLiveDataPaused)
            {
                if (RequestResumeLiveData != null)
                    RequestResumeLiveData(this, EventArgs.Empty);
            }
            else
            {
                if (RequestPauseLiveData != null)
                    RequestPauseLiveData(this, EventArgs.Empty);
            }
        }

        private void TsiDataModeSelectedIndexChanged(object sender, EventArgs e)
        {
            DataMode newMode;

            if (_tsiDataMode.SelectedIndex == 0)
                newMode = DataMode.Live;
            else
                newMode = DataMode.Playback;

            if (RequestChangeDataMode != null)
                RequestChangeDataMode(this, new SingleValueEventArgs<DataMode>(newMode));
        }

        private void TsiRecordClick(object sender, EventArgs e)
        {
            if (RequestStartDataLogging != null)
                RequestStartDataLogging(this, EventArgs.Empty);
        }

        private void TsiStopClick(object sender, EventArgs e)
        {
            // Stop is shared: in Live mode it ends data logging, in Playback mode it ends
            // playback.
            if (_dataSystem.DataMode == DataMode.Live)
            {
                if (RequestStopDataLogging != null)
                    RequestStopDataLogging(this, EventArgs.Empty);
            }
            else
            {
                if (RequestStopDataPlayback != null)
                    RequestStopDataPlayback(this, EventArgs.Empty);
            }
        }

        private void TsiPlayClick(object sender, EventArgs e)
        {
            if (RequestStartDataPlayback != null)
                RequestStartDataPlayback(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// DataMode and IsLiveDataPaused both feed SyncToolbarItems; other data system properties
        /// are ignored.
        /// </summary>
        private void DataSystemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "DataMode":
                case "IsLiveDataPaused":
                    SyncToolbarItems();
                    break;
            }
        }

        /// <summary>
        /// Recomputes every item from model state alone, so calling it again with the same state
        /// gives the same result. For example, Live mode with logging running leaves Stop enabled
        /// and Record and Play disabled, while Playback mode with a state other than Play and data
        /// loaded disables only Stop.
        /// </summary>
        private void SyncToolbarItems()
        {
            
            //These reset the toolbar back to perform full state analysis
            this._tsiStop.Enabled = true;
            this._tsiRecord.Enabled = true;
            this._tsiPlay.Enabled = true;

            this._tsiStartStopTime.Enabled = false;
            // When this changes the index it raises SelectedIndexChanged, so a mode change coming
            // from the model is reported back as RequestChangeDataMode carrying the mode already
            // in effect.
            this._tsiDataMode.SelectedIndex = _dataSystem.DataMode == DataMode.Live ? 0 : 1;

            if (_dataSystem.DataMode == DataMode.Live)
            {
                _tsiStop.ToolTipText = "Stop Data Recording";
                // The live pause clock is usable only in Live mode; the reset above left it
                // disabled for Playback.
                _tsiStartStopTime.Enabled = true;
                
                if (_dataLogger.CurrentMode == Model.Data.DataLoggingMode.Stopped)
                {
                    _tsiStop.Enabled = false;
                }
                else
                {
                    _tsiRecord.Enabled = false;
                    _tsiPlay.Enabled = false;

                }
            }
            else
            {
                _tsiStop.ToolTipText = "Stop Data Playback";

                if (_simplePlayback.State == PlaybackState.Play)
                {
                    _tsiRecord.Enabled = false;
                    _tsiPlay.Enabled = false;
                }
                else
                {
                    _tsiStop.Enabled = false;
                }

            }

            // Applied after both branches, so missing playback data disables Play in either mode
            // and overrides any enable above.
            if (_simplePlayback.LoadedPlaybackData == null)
            {
                _tsiPlay.Enabled = false;
            }

            // The clock shows the action it will take: ClockPlay to resume while paused,
            // ClockPause otherwise.
            if (_dataSystem.IsLiveDataPaused)
            {
                _tsiStartStopTime.Image = Resources.ClockPlay;
                _tsiStartStopTime.ToolTipText = "Resume Live Data";
            }
            else
            {
                _tsiStartStopTime.Image = Resources.ClockPause;
                _tsiStartStopTime.ToolTipText = "Pause Live Data";
            }
        }
    }
}
