/*
 * Plays a loaded data set back at its recorded pace. Play notes the data set's earliest time and
 * the wall-clock start, then a 20 ms UI timer calls PlayDue. PlayDue hands each stream's due
 * values to that stream's listeners without storing them again. One position per stream remembers
 * how far that stream has played, and playback stops by itself once every stream is exhausted.
 * Loading new data stops any current playback first.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TorteDex.SensorExplorer.Model.ProgramSystem;

namespace TorteDex.SensorExplorer.Model.Data
{
    /// <summary>
    /// Plays a loaded data set back in real time through the data set's own streams, on the UI
    /// thread.
    /// </summary>
    public class SimplePlayback : NotifyingObject, ISimplePlayback
    {
        private readonly Timer _timer = new Timer { Interval = 20 };
        private IDataSet _loadedPlaybackData;
        private PlaybackState _state;
        private DateTime _dataStart;
        private DateTime _playStart;
        private int[] _positions;

        public SimplePlayback()
        {
            _timer.Tick += (s, e) => PlayDue();
        }

        /// <summary>
        /// Raised when playing starts, before the first value is played.
        /// </summary>
        public event EventHandler PlaybackStarting;

        public IDataSet LoadedPlaybackData
        {
            get { return _loadedPlaybackData; }
            set
            {
                Stop();
                _loadedPlaybackData = value;
                OnPropertyChanged("LoadedPlaybackData");
            }
        }

        public PlaybackState State
        {
            get { return _state; }
            private set
            {
                _state = value;
                OnPropertyChanged("State");
            }
        }

        public void Play()
        {
            var dataStreams = _loadedPlaybackData.DataStreams.ToList();
            // Does nothing while already playing or when no stream has values; otherwise playback
            // restarts from the beginning of the data.
            if (State == PlaybackState.Play || dataStreams.All(ds => ds.Times.Count == 0)) return;
            if (PlaybackStarting != null)
            {
                PlaybackStarting(this, EventArgs.Empty);
            }
            // Empty streams are skipped, and the earliest first time across the remaining streams
            // anchors the whole playback.
            _dataStart = dataStreams.Where(ds => ds.Times.Count > 0).Min(ds => ds.Times[0]);
            _playStart = DateTime.Now;
            _positions = new int[dataStreams.Count];
            State = PlaybackState.Play;
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
            if (State == PlaybackState.Play)
            {
                State = PlaybackState.Stop;
            }
        }

        /// <summary>
        /// Plays every value whose time has come; stops after the last.
        /// </summary>
        private void PlayDue()
        {
            // Maps wall-clock time onto data time: data starting at 12:00:00 and played for 2.5 s
            // gives a due time of 12:00:02.5.
            var due = _dataStart + (DateTime.Now - _playStart);
            var dataStreams = _loadedPlaybackData.DataStreams.ToList();
            var finished = true;
            for (var i = 0; i < dataStreams.Count; i++)
            {
                var dataStream = dataStreams[i];
                // Times within a stream must be in ascending order, because the loop stops at the
                // first time still in the future. The index is kept across ticks in _positions.
                for (; _positions[i] < dataStream.Times.Count && dataStream.Times[_positions[i]] <= due; _positions[i]++)
                {
                    dataStream.Play(dataStream.Times[_positions[i]], dataStream.Values[_positions[i]]);
                }
                finished &= _positions[i] == dataStream.Times.Count;
            }
            if (finished)
            {
                Stop();
            }
        }
    }
}
