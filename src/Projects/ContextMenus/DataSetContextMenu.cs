/*
 * Builds the right-click menu for one data set and turns its clicks into requests. Start Playback,
 * Export Data and Delete raise this class's events with the data set as payload. Other items
 * either signal the associated project view with a RequestAction or, for accuracy graphs, call the
 * program directly. The graph helpers add entries under the _miView submenu only when the data set
 * has streams with the needed names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.ProgramSystem;

namespace TorteDex.SensorExplorer.Views.Projects.ContextMenus
{
    /// <summary>
    /// A context menu over a data set.
    /// </summary>
    internal partial class DataSetContextMenu : BaseContextMenu
    {
        private KryptonContextMenuItem _miStartPlayback;
        private KryptonContextMenuItem _miDeleteRecording;
        private KryptonContextMenuItem _miExportData;
        private KryptonContextMenuItem _miViewPathOnEarth;
        private KryptonContextMenuItem _miPlaybackOnEarth;
        private KryptonContextMenuItem _miPlaybackForQuavilor;
        private KryptonContextMenuItem _miDisplayInsDevelopmentGraphs;
        private KryptonContextMenuItem _miView;
        private readonly IProgram _program;

        public DataSetContextMenu(ProjectView associatedProjectView, IDataSet dataRecording, IProgram program)
            : base(associatedProjectView)
        {
            // The data set is assigned before CreateMenu runs because TryAddingGraphView reads
            // DataSet.DataStreams as soon as it is called, not at click time.
            _program = program;
            DataSet = dataRecording;
            CreateMenu();
        }

        /// <summary>
        /// The request to delete a data set.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<IDataSet>> RequestDeleteDataSet;

        /// <summary>
        /// The request to playback a data set.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<IDataSet>> RequestPlaybackDataSet;

        /// <summary>
        /// The request to export the data set.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<IDataSet>> RequestExportDataSet;

        /// <summary>
        /// Gets the data set associated with this context menu.
        /// </summary>
        public IDataSet DataSet { get; private set; }

        private void CreateMenu()
        {
            _miStartPlayback = new KryptonContextMenuItem("Start Playback");
            _miStartPlayback.Click += StartPlaybackClick;

            _miExportData = new KryptonContextMenuItem("Export Data...");
            _miExportData.Click += MiExportDataClick;

            // The Items.Add below places _miView in the top-level list, and the TryAddingGraphView
            // helpers add to _miView.Items, so _miView must exist before either step.
            SetupViewMenu();

            _miDisplayInsDevelopmentGraphs =  new KryptonContextMenuItem("Display INS Development Graphs");
            // This handler reads DataSet only when clicked and passes its DataStreams, whereas the
            // three items below pass the data set itself.
            _miDisplayInsDevelopmentGraphs.Click += (s, e) => AssociatedProjectView.SignalRequestAction(RequestAction.DisplayInsDevelopmentGraphs, DataSet.DataStreams);

            _miViewPathOnEarth = new KryptonContextMenuItem("View Path on Earth");
            _miViewPathOnEarth.Click += (s, e) => AssociatedProjectView.SignalRequestAction(RequestAction.ViewPathOnEarth, DataSet);

            _miPlaybackOnEarth = new KryptonContextMenuItem("Playback Path on Earth");
            _miPlaybackOnEarth.Click += (s, e) => AssociatedProjectView.SignalRequestAction(RequestAction.PlaybackPathOnEarth, DataSet);

            _miPlaybackForQuavilor = new KryptonContextMenuItem("Playback Path for Quavilor");
            _miPlaybackForQuavilor.Click += (s, e) => AssociatedProjectView.SignalRequestAction(RequestAction.PlaybackPathForQuavilor, DataSet);

            _miDeleteRecording = new KryptonContextMenuItem("Delete");
            _miDeleteRecording.Click += DeleteRecordingClick;

            // The top level holds playback, export, the View submenu and delete, with separators
            // splitting them into three groups.
            Items.Add(new KryptonContextMenuItems(new KryptonContextMenuItemBase[] {
                _miStartPlayback,
                _miExportData,
                new KryptonContextMenuSeparator(),
                _miView,
                new KryptonContextMenuSeparator(),
                _miDeleteRecording
            }));
        }

        /// <summary>
        /// Adds a "&lt;graphName&gt; Graph" item under View when at least one stream is named
        /// dataStreamName; for example, "Altitude" gives "Altitude Graph". A click hands the first
        /// such stream and the data set name to showGraphMethod. With no match nothing is added.
        /// </summary>
        private void TryAddingGraphView(string dataStreamName, string graphName, Action<DataStream, string> showGraphMethod)
        {
            // The streams are copied once here, and the deferred query below runs again against
            // this copy at click time, so a click takes the first match in that snapshot.
            var dataStreams = new List<DataStream>(this.DataSet.DataStreams);

            var possibleDs = dataStreams.Where(ds => ds.Name == dataStreamName);

            if (possibleDs.Count() > 0)
            {
                var mi = new KryptonContextMenuItem(graphName + " Graph");
                mi.Click += (x, y) => showGraphMethod(possibleDs.First(), DataSet.Name); ;
                this._miView.Items.Add(new KryptonContextMenuItems(new[] { mi }));
            }
        }

        /// <summary>
        /// For each requested name, in argument order, takes the first stream with that name. If
        /// any name has no match, it returns without adding an item. A click passes the collected
        /// streams and the data set name to _program.ShowAccuracyGraph. With no names given, the
        /// item is still added and passes an empty array.
        /// </summary>
        private void TryAddingGraphView(string graphName, params string[] dataStreamsToDisplay)
        {
            var dataStreams = new List<DataStream>(this.DataSet.DataStreams);

            var dsToDisplay = new List<DataStream>();

            foreach (var ds in dataStreamsToDisplay)
            {
                var cur = dataStreams.Where(x => x.Name == ds);

                if (cur.Count() == 0)
                {
                    return;
                }

                dsToDisplay.Add(cur.First());
            }

            var mi = new KryptonContextMenuItem(graphName + " Graph");
            mi.Click += (x, y) => _program.ShowAccuracyGraph(this.DataSet.Name, dsToDisplay.ToArray());
            this._miView.Items.Add(new KryptonContextMenuItems(new[] { mi }));
        }

        private void MiExportDataClick(object sender, EventArgs e)
        {
            // The event is raised only when it has a subscriber, which avoids a
            // NullReferenceException; the playback and delete handlers use the same guard.
            if (RequestExportDataSet != null)
            {
                RequestExportDataSet(this, new SingleValueEventArgs<IDataSet>(DataSet));
            }
        }

        private void StartPlaybackClick(object sender, EventArgs e)
        {
            if(RequestPlaybackDataSet != null)
            {
                RequestPlaybackDataSet(this, new SingleValueEventArgs<IDataSet>(DataSet));
            }
        }

        private void DeleteRecordingClick(object sender, EventArgs e)
        {
            if(RequestDeleteDataSet != null)
            {
                RequestDeleteDataSet(this, new SingleValueEventArgs<IDataSet>(DataSet));
            }
        }
    }
}
