/*
 * Keeps a "DataSets" folder node in the project tree in step with three sources: the element
 * repository's data sets, the data logger's current recording session and the playback's loaded
 * data. The constructor subscribes to all three, builds one child node per existing data set, then
 * syncs recording and playback state once. Repository add and remove notifications create or
 * remove child nodes on the tree view's UI thread. Each child's delete, export and playback
 * requests are raised again as this folder's own events, carrying that child's data set, and each
 * child's State shows whether its set is recording, playing back or idle.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.ProgramSystem;
using TorteDex.SensorExplorer.Views.Projects.ContextMenus;
using System;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    class DataSetsFolderTreeNode : PvTreeNode
    {
        #region Fields 

        readonly IDataLogger _dataLogger;
        readonly ISimplePlayback _simplePlayback;
        readonly IDataSystem _dataSystem;
        readonly TreeView _treeView;
        readonly IProgram _program;
        readonly IElementRepository _elementRepo;

        /// <summary>
        /// Node for the logger's active session, or null when no session is recording; it is kept
        /// in a field so SyncCurrentRecordingSession can remove it when the session ends.
        /// </summary>
        DataSetTreeNode _currentRecordingSessionTreeNode;

        #endregion Fields 

        #region Constructors 

        public DataSetsFolderTreeNode(ProjectView associatedProjectView, IDataLogger dataLogger, ISimplePlayback simplePlayback,
            IDataSystem dataSystem, TreeView treeView, IProgram program, IElementRepository elementRepository)
            : base(associatedProjectView, "DataSets", PvUtils.FolderImageIndex)
        {
            _dataLogger = dataLogger;
            _simplePlayback = simplePlayback;
            _dataSystem = dataSystem;
            _treeView = treeView;
            _program = program;
            _elementRepo = elementRepository;

            // Registered for the data set type id, so LoadedDataSetsCollectionChanged receives the
            // list changes for that type.
            _elementRepo.RegisterElementListChangedListener(Common.DataSetTypeId, LoadedDataSetsCollectionChanged);

            _dataLogger.PropertyChanged += DataLoggerPropertyChanged;
            _simplePlayback.PropertyChanged += SimplePlaybackPropertyChanged;

            // Each existing data set is inserted at index 0, so the children end up in reverse of
            // the repository's order: with sets A, B, C the nodes read C, B, A.
            foreach(var ds in _elementRepo.RetrieveElementList(Common.DataSetTypeId).Cast<IDataSet>())
            {
                DataSetAdded(ds);
            }

            AllowModifyingText = false;
            // Recording and playback sync run only after the children exist, because
            // SyncLoadedPlaybackData looks up the loaded data set among them and Single throws if
            // it is absent.
            SyncCurrentRecordingSession();
            SyncLoadedPlaybackData();
        }

        #endregion Constructors 

        #region Events 

        public event EventHandler<SingleValueEventArgs<IDataSet>> RequestDeleteDataSet;
        public event EventHandler<SingleValueEventArgs<IDataSet>> RequestPlaybackDataSet;
        public event EventHandler<SingleValueEventArgs<IDataSet>> RequestExportDataSet;
        public event EventHandler RequestImportDataLog;

        #endregion Events 

        #region Methods 

        #region Public Methods 

        public override void DisplayContextMenu()
        {
            // A new menu is built on each call, and only its import request is wired up; that
            // request is forwarded as RequestImportDataLog.
            var cm = new DataSetsFolderContextMenu(_program, _elementRepo);
            cm.RequestImportDataLog += ContextMenuRequestImportDataLog;
            cm.Show(this);
        }

        private void ContextMenuRequestImportDataLog(object sender, EventArgs e)
        {
            if(RequestImportDataLog != null)
                RequestImportDataLog(this, EventArgs.Empty);
        }

        public DataSetTreeNode GetDataSetTreeNode(IDataSet dataSet)
        {
            // Children are matched to the data set by reference. Single throws if no child holds
            // the data set or if more than one does, and the first Cast throws if any child is not
            // a ModelObjectTreeNode of IDataSet.
            return Nodes.Cast<ModelObjectTreeNode<IDataSet>>()
                        .Where(x => x.ModelObject == dataSet)
                        .Cast<DataSetTreeNode>()
                        .Single();
        }

        #endregion Public Methods 

        #region Private Methods 

        private void SimplePlaybackPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only LoadedPlaybackData is acted on; every other property name falls through the
            // switch with no effect.
            switch(e.PropertyName)
            {
                case "LoadedPlaybackData":
                    SyncLoadedPlaybackData();
                    break;
            }
        }

        private void DataLoggerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CurrentRecordingSession is acted on; every other property name is ignored.
            switch(e.PropertyName)
            {
                case "CurrentRecordingSession":
                    SyncCurrentRecordingSession();
                    break;
            }
        }

        private void SyncCurrentRecordingSession()
        {
            // With no session, the recording node is removed if one exists. With a session, a new
            // node marked Recording is placed first and the folder is expanded so the node is
            // visible.
            if(_dataLogger.CurrentRecordingSession == null)
            {
                if(_currentRecordingSessionTreeNode != null)
                {
                    // remove
                    Nodes.Remove(_currentRecordingSessionTreeNode);
                    _currentRecordingSessionTreeNode = null;
                }
            }
            else
            {
                // set
                _currentRecordingSessionTreeNode = new DataSetTreeNode(AssociatedProjectView, _dataLogger.CurrentRecordingSession, _dataSystem, _program);
                _currentRecordingSessionTreeNode.State = DataSetTreeNode.RecordingState.Recording;
                Nodes.Insert(0, _currentRecordingSessionTreeNode);
                Expand();
            }
        }

        private void LoadedDataSetsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove are handled; Replace, Move, Reset and any other action throw
            // NotSupportedException.
            switch(e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach(IDataSet ds in e.NewItems)
                    {
                        DataSetAdded(ds);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach(IDataSet ds in e.OldItems)
                    {
                        DataSetRemoved(ds);
                    }
                    break;

                default:
                    throw new NotSupportedException();
            }
        }

        private void DataSetAdded(IDataSet ds)
        {
            // Off the UI thread, the method calls itself again through the tree view's Invoke and
            // waits, so the node is always created and inserted on the UI thread.
            if(_treeView.InvokeRequired)
            {
                _treeView.Invoke(new Action<IDataSet>(DataSetAdded), ds);
            }
            else
            {
                var dtn = new DataSetTreeNode(AssociatedProjectView, ds, _dataSystem, _program);
                // These three subscriptions are undone in DataSetRemoved before the node is
                // dropped.
                dtn.RequestDeleteRecording += DataRecordingNodeRequestDeleteRecording;
                dtn.RequestExportRecording += DataRecordingNodeRequestExportRecording;
                dtn.RequestPlaybackRecording += DataRecordingNodeRequestPlaybackRecording;
                // Index 0 puts the newest data set at the top of the folder.
                Nodes.Insert(0, dtn);
            }
        }

        private void DataSetRemoved(IDataSet ds)
        {
            // Marshalled to the tree view's UI thread, as DataSetAdded is.
            if(_treeView.InvokeRequired)
            {
                _treeView.Invoke(new Action<IDataSet>(DataSetRemoved), ds);
                return;
            }

            // Single throws if no child holds this data set or if two do, and the Cast requires
            // every child, including any recording session node, to be a DataSetTreeNode.
            var dtn = Nodes.Cast<DataSetTreeNode>().Where(x => x.ModelObject == ds).Single();
            dtn.RequestDeleteRecording -= DataRecordingNodeRequestDeleteRecording;
            dtn.RequestExportRecording -= DataRecordingNodeRequestExportRecording;
            dtn.RequestPlaybackRecording -= DataRecordingNodeRequestPlaybackRecording;
            Nodes.Remove(dtn);
        }

        private void DataRecordingNodeRequestDeleteRecording(object sender, EventArgs e)
        {
            // Each of the three request handlers recovers the data set from the sending child and
            // raises it again on this folder, so listeners subscribe here once instead of to every
            // child.
            var dtn = sender as DataSetTreeNode;
            if(RequestDeleteDataSet != null)
                RequestDeleteDataSet(this, new SingleValueEventArgs<IDataSet>(dtn.ModelObject));
        }

        private void DataRecordingNodeRequestPlaybackRecording(object sender, EventArgs e)
        {
            var dtn = sender as DataSetTreeNode;
            if(RequestPlaybackDataSet != null)
                RequestPlaybackDataSet(this, new SingleValueEventArgs<IDataSet>(dtn.ModelObject));
        }

        private void DataRecordingNodeRequestExportRecording(object sender, EventArgs e)
        {
            var dtn = sender as DataSetTreeNode;
            if(RequestExportDataSet != null)
                RequestExportDataSet(this, new SingleValueEventArgs<IDataSet>(dtn.ModelObject));
        }

        private void SyncLoadedPlaybackData()
        {
            // Every child is first reset to Idle, and then only the node holding the loaded data
            // is marked Playback. With nothing loaded, all nodes stay Idle.
            var dr = _simplePlayback.LoadedPlaybackData;

            foreach(DataSetTreeNode n in Nodes)
                n.State = DataSetTreeNode.RecordingState.Idle;

            if(dr != null)
            {
                // Single throws if the loaded data set has no node here or has more than one.
                var dsTreeNode = Nodes.Cast<DataSetTreeNode>().Where(x => x.ModelObject == dr).Single();
                dsTreeNode.State = DataSetTreeNode.RecordingState.Playback;
            }
        }

        #endregion Private Methods 

        #endregion Methods 
    }
}
