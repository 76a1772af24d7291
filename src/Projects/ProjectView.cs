using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorteDex.Gis;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.Graphing;
using TorteDex.SensorExplorer.Model.Mapping;
using TorteDex.SensorExplorer.Model.ProgramSystem;
using TorteDex.SensorExplorer.Model.ProgramSystems;
using TorteDex.SensorExplorer.Model.Projects;
using TorteDex.SensorExplorer.Model.Systems;
using TorteDex.SensorExplorer.Views.Projects.TreeNodes;

namespace TorteDex.SensorExplorer.Views.Projects
{
    /// <summary>
    /// A view for managing a project and its associated data (the project is generically composed of sensors, graphs, and data).
    /// </summary>
    public partial class ProjectView : UserControl, IProjectView, IHostHelper
    {
        private readonly List<TreeNode> _multiSelectedNodes = new List<TreeNode>();

        /// <summary>
        /// Hash of every TrreNode to its model counterpart.
        /// </summary>
        private readonly Dictionary<object, TreeNode> _domainObjectTreeNodes = new Dictionary<object, TreeNode>();

        private readonly IGraphingSystem _graphingSystem;
        private readonly IDataSystem _dataSystem;
        private readonly IProjectSystem _projectSystem;
        private readonly IProgram _program;
        private readonly IDataLogger _dataLogger;
        private readonly ISimplePlayback _playback;
        private readonly ISensorSystem _sensorSystem;
        private readonly IHacks _hacks;
        private readonly IMapSystem _mapSystem;
        private readonly IElementRepository _elementRepo;

        private readonly DragDropHelper _dragDropHelper = new DragDropHelper();

        private ProjectTreeNode _nodeProject;
        private DataStreamFolderTreeNode _nodeDataStreams;
        private GraphsFolderTreeNode _nodeGraphsFolder;
        private SensorsFolderTreeNode _nodeSensorFolder;
        private DataSetsFolderTreeNode _nodeDataSetsFolder;
        private ViewsFolderTreeNode _nodeViewsFolder;

        #region IProjectView Members

        /// <summary>
        /// Occurs when the view wants a certain action to be executed.
        /// </summary>
        public event EventHandler<RequestActionEventArgs> RequestAction;

        /// <summary>
        /// Occurs when the user changes the selection of a domain object in the view
        /// </summary>
        public event EventHandler<UserChangedSelectedDomainObjectEventArgs> UserChangedSelectedDomainObject;

        /// <summary>
        /// Occurs when the view wants to add a sensor.
        /// </summary>
        public event EventHandler RequestAddSensor;

        /// <summary>
        /// Occurs when the view wants to add a graph.
        /// </summary>
        public event EventHandler RequestAddGraph;

        /// <summary>
        /// Occurs when the view wants to remove a graph.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<Graph>> RequestRemoveGraph;
        
        /// <summary>
        /// Occurs when the view wants to delete a data set.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<IDataSet>> RequestDeleteDataSet;

        /// <summary>
        /// Occurs when the view wants to playback a data set.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<IDataSet>> RequestPlaybackDataSet;

        /// <summary>
        /// Occurs when the view wants to export a data set.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<IDataSet>> RequestExportDataSet;

        /// <summary>
        /// Occurs when the view wants to disconnect a sensor.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<Sensor>> RequestDisconnectSensor;

        /// <summary>
        /// Occurs when the view wants to perform a command on a sensor.
        /// </summary>
        public event EventHandler<DoubleValueEventArgs<Sensor, EventHandler>> RequestPerformSensorCommand;

        /// <summary>
        /// Occurs when the view wants to spawn a new polling agent for a sensor.
        /// </summary>
        public event EventHandler<DoubleValueEventArgs<Sensor, int>> RequestNewPollingAgent;

        /// <summary>
        /// Occurs when the view wants to add a derived data stream.
        /// </summary>
        public event EventHandler RequestNewDerivedDataStream;

        /// <summary>
        /// Occurs when the view wants to add a map.
        /// </summary>
        public event EventHandler RequestNewMap;

        /// <summary>
        /// Occurs when the view wants to place an <see cref="ICamera"/> in a new map. 
        /// </summary>
        public event EventHandler<SingleValueEventArgs<Sensor>> RequestPlaceAsCameraInNewMap;

        /// <summary>
        /// Occurs when the user requests a datalog be imported.
        /// </summary>
        public event EventHandler RequestImportDataLog;

        /// <summary>
        /// Registers the specified image with the view, or returns the
        /// index for an existing equal image if the image has already been registered.
        /// </summary>
        /// <param name="image">Image to register with view.</param>
        /// <returns>Index for the specified image.</returns>
        public int RegisterImageOrGetExisting(Image image)
        {
            // Each call appends the image, so the returned index is its position in _treeImages.
            // With the 16 images the designer loads, the first image registered here gets index
            // 16.
            _treeImages.Images.Add(image);
            return _treeImages.Images.Count - 1;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectView"/> class.
        /// </summary>
        public ProjectView(
            IGraphingSystem graphingSystem, 
            IDataSystem dataSystem,
            IProjectSystem projectSystem,
            IProgram program, 
            IDataLogger dataLogger,
            ISimplePlayback playback, 
            ISensorSystem sensorSystem,
            IHacks hacks,
            IMapSystem mapSystem,
            IElementRepository elementRepo
        )
        {
            _graphingSystem = graphingSystem;
            _dataSystem = dataSystem;
            _projectSystem = projectSystem;
            _program = program;
            _dataLogger = dataLogger;
            _playback = playback;
            _sensorSystem = sensorSystem;
            _hacks = hacks;
            _mapSystem = mapSystem;
            _elementRepo = elementRepo;

            // From here on, every change of the repository's primary selection moves the tree
            // selection.
            _elementRepo.PrimarySelectedElementChanged += ElementRepoPrimarySelectedElementChanged;

            // InitializeComponent has to run first because it creates _treeProject and
            // _treeImages, and InitializeTreeProject passes _treeProject on and adds nodes to it.
            InitializeComponent();
            InitializeTreeProject();  
            // This runs after the folder nodes exist, because DetermineWhichNodeToSelect
            // dereferences them. It brings the tree in line with whatever the repository already
            // has selected.
            SyncPrimarySelectedElement();
        }

        /// <summary>
        /// Raises RequestAction with this view as sender. Nothing happens when there are no
        /// subscribers.
        /// </summary>
        public void SignalRequestAction(RequestAction actionType, object actionArguments)
        {
            if (RequestAction != null)
                RequestAction(this, new RequestActionEventArgs(actionType, actionArguments));
        }

        void ElementRepoPrimarySelectedElementChanged(object sender, SingleValueEventArgs<object> e)
        {            
            // Setting SelectedNode in response raises AfterSelect, which in turn raises
            // UserChangedSelectedDomainObject for the same object.
            SyncPrimarySelectedElement();
        }

        #endregion

        /// <summary>
        /// Initializes the project tree.
        /// </summary>
        private void InitializeTreeProject()
        {
            _nodeDataStreams = new DataStreamFolderTreeNode(this, _dataSystem);
            _nodeDataStreams.RequestNewDerivedDataStream += NodeDataStreamsRequestNewDerivedDataStream;

            _nodeGraphsFolder = new GraphsFolderTreeNode(this, _graphingSystem);
            _nodeGraphsFolder.RequestAddGraph += NodeRequestAddGraph;
            _nodeGraphsFolder.RequestRemoveGraph += NodeRequestRemoveGraph;

            _nodeSensorFolder = new SensorsFolderTreeNode(
                this,
                this,
                _hacks,
                _sensorSystem,
                _dataSystem, 
                _elementRepo,
                _program);
            _nodeSensorFolder.RequestAddSensor += NodeRequestAddSensor;
            _nodeSensorFolder.RequestNewPollingAgent += NodeRequestNewPollingAgent;
            _nodeSensorFolder.RequestPerformSensorCommand += NodeRequestPerformSensorCommand;
            _nodeSensorFolder.RequestRemoveSensor += NodeRequestRemoveSensor;
            _nodeSensorFolder.RequestPlaceAsCameraInNewMap += NodeRequestPlaceAsCameraInNewMap;

            // The data sets folder receives the tree control itself, which is another reason
            // InitializeComponent must run before this method.
            _nodeDataSetsFolder = new DataSetsFolderTreeNode(this, _dataLogger, _playback, _dataSystem, _treeProject, _program, _elementRepo);
            _nodeDataSetsFolder.RequestDeleteDataSet += NodeDataSetsFolderRequestDeleteDataSet;
            _nodeDataSetsFolder.RequestExportDataSet += NodeDataSetsFolderRequestExportDataSet;
            _nodeDataSetsFolder.RequestPlaybackDataSet += NodeDataSetsFolderRequestPlaybackDataSet;
            _nodeDataSetsFolder.RequestImportDataLog += NodeDataSetsFolderRequestImportDataLog;

            _nodeViewsFolder = new ViewsFolderTreeNode(this, _mapSystem);
            _nodeViewsFolder.RequestNewMap += NodeViewsFolderRequestNewMap;

            _nodeProject = new ProjectTreeNode(this, _projectSystem.CurrentProject);
            _nodeProject.RequestAddGraph += NodeRequestAddGraph;
            _nodeProject.RequestAddSensor += NodeRequestAddSensor;            

            // Only the sensors, graphs and data sets folders become top-level nodes. The project,
            // data stream and views nodes are built and wired above, but they are not added to the
            // tree here.
            _treeProject.Nodes.AddRange(new TreeNode[] { _nodeSensorFolder, _nodeGraphsFolder, _nodeDataSetsFolder });
            // The designer sets ShowRootLines to false. It is switched on here once several
            // top-level nodes exist.
            _treeProject.ShowRootLines = true;
        }

        /// <summary>
        /// The forwarding handlers below re-raise the node's request with this view as sender.
        /// Where the payload matters, they pass the node's event args through unchanged.
        /// </summary>
        void NodeDataSetsFolderRequestImportDataLog(object sender, EventArgs e)
        {
            if (RequestImportDataLog != null) RequestImportDataLog(this, EventArgs.Empty);
        }

        void NodeRequestPlaceAsCameraInNewMap(object sender, SingleValueEventArgs<Sensor> e)
        {
            if (RequestPlaceAsCameraInNewMap != null) RequestPlaceAsCameraInNewMap(this, e);
        }

        void NodeViewsFolderRequestNewMap(object sender, EventArgs e)
        {
            if (RequestNewMap != null) RequestNewMap(this, EventArgs.Empty);
        }

        void NodeDataStreamsRequestNewDerivedDataStream(object sender, EventArgs e)
        {
            if (RequestNewDerivedDataStream != null) RequestNewDerivedDataStream(this, EventArgs.Empty);
        }

        void NodeDataSetsFolderRequestPlaybackDataSet(object sender, SingleValueEventArgs<IDataSet> e)
        {
            if (RequestPlaybackDataSet != null) RequestPlaybackDataSet(this, e);
        }

        void NodeDataSetsFolderRequestExportDataSet(object sender, SingleValueEventArgs<IDataSet> e)
        {
            if (RequestExportDataSet != null) RequestExportDataSet(this, e);
        }

        /// <summary>
        /// Handles the RequestDeleteDataSet event of the nodeDataSetsFolder control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TorteDex.SensorExplorer.Model.SingleValueEventArgs&lt;DataSet&gt;"/> instance containing the event data.</param>
        void NodeDataSetsFolderRequestDeleteDataSet(object sender, SingleValueEventArgs<IDataSet> e)
        {
            if (RequestDeleteDataSet != null) RequestDeleteDataSet(this, e);
        }

        /// <summary>
        /// Handles the RequestRemoveSensor event of the nodeSensorFolder control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TorteDex.SensorExplorer.Model.SingleValueEventArgs&lt;Sensor&gt;"/> instance containing the event data.</param>
        void NodeRequestRemoveSensor(object sender, SingleValueEventArgs<Sensor> e)
        {
            if (RequestDisconnectSensor != null) RequestDisconnectSensor(this, e);
        }

        /// <summary>
        /// Handles the RequestPerformSensorCommand event of the nodeSensorFolder control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TorteDex.SensorExplorer.Model.DoubleValueEventArgs&lt;Sensor, EventHandler&gt;"/> instance containing the event data.</param>
        void NodeRequestPerformSensorCommand(object sender, DoubleValueEventArgs<Sensor, object> e)
        {
            if (RequestPerformSensorCommand != null)
                RequestPerformSensorCommand(this, new DoubleValueEventArgs<Sensor, EventHandler>(e.Item1, (EventHandler)e.Item2));
        }

        /// <summary>
        /// Handles the RequestNewPollingAgent event of the nodeSensorFolder control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TorteDex.SensorExplorer.Model.DoubleValueEventArgs&lt;Sensor, Int32&gt;"/> instance containing the event data.</param>
        void NodeRequestNewPollingAgent(object sender, DoubleValueEventArgs<Sensor, int> e)
        {
            if (RequestNewPollingAgent != null) RequestNewPollingAgent(this, e);
        }

        /// <summary>
        /// Handles the RequestAddSensor event of the nodeSensorFolder control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void NodeRequestAddSensor(object sender, EventArgs e)
        {
            if (RequestAddSensor != null) RequestAddSensor(this, e);
        }

        /// <summary>
        /// Handles the RequestRemoveGraph event of the nodeGraphsFolder control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TorteDex.SensorExplorer.Model.SingleValueEventArgs&lt;Graph&gt;"/> instance containing the event data.</param>
        void NodeRequestRemoveGraph(object sender, SingleValueEventArgs<Graph> e)
        {
            if (RequestRemoveGraph != null) RequestRemoveGraph(this, e);       
        }

        /// <summary>
        /// Handles the RequestAddGraph event of the nodeGraphsFolder control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void NodeRequestAddGraph(object sender, EventArgs e)
        {
            // EventArgs.Empty is sent even when a project or folder node supplies its own args.
            if (RequestAddGraph != null) RequestAddGraph(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handles the BeforeCollapse event of the _treeProject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeViewCancelEventArgs"/> instance containing the event data.</param>
        void TreeProjectBeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Don't allow the project node to collapse
            if (e.Node == _nodeProject) e.Cancel = true;
        }

        private void SyncPrimarySelectedElement()
        {
            var inc = _elementRepo.PrimarySelectedElement;           

            // A null primary element means the repository has nothing selected.
            if (inc == null)
            {
                // Only deselect if the currently selected node is a model object
                if (_domainObjectTreeNodes.ContainsValue(_treeProject.SelectedNode))
                    _treeProject.SelectedNode = null;
            }
            else
            {
                var nodeToSelect = DetermineWhichNodeToSelect(inc);

                // When no node matches the object, the current tree selection is left as it is
                // instead of being cleared.
                if (nodeToSelect != null)
                    _treeProject.SelectedNode = nodeToSelect;
            }
        }

        private TreeNode DetermineWhichNodeToSelect(object domainObject)
        {
            // This reference check has to come before the type checks so that the global options
            // map to the first child of the graphs folder. That folder must then have at least one
            // child, or indexing throws ArgumentOutOfRangeException.
            if (domainObject == _graphingSystem.GlobalGraphOptions) 
                return _nodeGraphsFolder.Nodes[0];

            if (domainObject is IDataSet)  
                return _nodeDataSetsFolder.GetDataSetTreeNode(domainObject as IDataSet);

            if (domainObject is Graph) 
                return _nodeGraphsFolder.GetGraphTreeNode(domainObject as Graph);

            if (domainObject is Sensor) 
                return _nodeSensorFolder.GetSensorTreeNode(domainObject as Sensor);

            var dataStream = domainObject as DataStream;
            // The data stream is looked up under the sensors first, and only when that gives null
            // is the data streams folder tried.
            if (dataStream != null) return _nodeSensorFolder.GetDataStreamTreeNode(dataStream) ?? _nodeDataStreams.GetDataStreamTreeNode(dataStream);

            // This is kind of ugly, but I don't know of a better way to do it.  Overkill to make an interface.
            if (domainObject is IMap)
                return _nodeViewsFolder.GetMapTreeNode(domainObject as IMap);
            
            // Objects of any other type select nothing.
            return null;
        }

        /// <summary>
        /// Handles the AfterSelect event of the _treeProject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeViewEventArgs"/> instance containing the event data.</param>
        void TreeProjectAfterSelect(object sender, TreeViewEventArgs e)
        {
            // ModelObjectTreeNode<T> is checked once per model type, because a node of one T does
            // not match a test for another T. Any node that matches no branch, such as a folder,
            // reports a null selection.
            if (e.Node is ModelObjectTreeNode<DataStream>)
            {
                OnUserChangedSelectedDomainObject(((ModelObjectTreeNode<DataStream>)e.Node).ModelObject);
            }
            else if (e.Node is ModelObjectTreeNode<Graph>)
            {
                var graphNode = e.Node as ModelObjectTreeNode<Graph>;

                // Both paths raise the same event with the same object. The early return only ends
                // the branch.
                if (graphNode.ModelObject == _graphingSystem.GlobalGraphOptions)
                {
                    OnUserChangedSelectedDomainObject(_graphingSystem.GlobalGraphOptions);
                    return;
                }

                OnUserChangedSelectedDomainObject(graphNode.ModelObject);
            }
            else if (e.Node is ModelObjectTreeNode<Sensor>)
            {
                OnUserChangedSelectedDomainObject(((ModelObjectTreeNode<Sensor>)e.Node).ModelObject);
            }
            else if (e.Node is ModelObjectTreeNode<Plot>)
            {
                OnUserChangedSelectedDomainObject(((ModelObjectTreeNode<Plot>)e.Node).ModelObject);
            }
            else if (e.Node is ModelObjectTreeNode<IDataSet>)
            {
                OnUserChangedSelectedDomainObject(((ModelObjectTreeNode<IDataSet>)e.Node).ModelObject);
            }
            else if(e.Node is ModelObjectTreeNode<IMap>)
            {
                // Handle the case where the map node is selected.
                OnUserChangedSelectedDomainObject((e.Node as ModelObjectTreeNode<IMap>).ModelObject);
            }
            else if(e.Node is ModelObjectTreeNode<ICamera>)
            {
                // Handle the case where the camera node is selected.
                OnUserChangedSelectedDomainObject((e.Node as ModelObjectTreeNode<ICamera>).ModelObject);
            }
            else
            {
                OnUserChangedSelectedDomainObject(null);
            }
        }

        /// <summary>
        /// Handles the BeforeLabelEdit event of the _treeProject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.NodeLabelEditEventArgs"/> instance containing the event data.</param>
        void TreeProjectBeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The as-cast assumes every node in the tree is a PvTreeNode. Any other node type
            // would reach the next line as null and throw NullReferenceException.
            var node = e.Node as PvTreeNode;

            // Some things you simply cannot rename ("a rose by any other name is still a damn rose")
            if (!node.AllowModifyingText)
            {
                e.CancelEdit = true;
                return;
            }

            // The edit starts from the model's text instead of the displayed label, which may be
            // decorated.
            node.Text = node.GetLabelEditValue(); // Model text.
        }

        /// <summary>
        /// Handles the AfterLabelEdit event of the _treeProject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.NodeLabelEditEventArgs"/> instance containing the event data.</param>
        void TreeProjectAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            var node = e.Node as PvTreeNode;
            // Windows Forms passes a null Label when the user cancels the edit or leaves the text
            // unchanged, and that value is handed on as is.
            node.SetLabelEditValue(e.Label);
        }

        /// <summary>
        /// Handles the MouseClick event of the _treeProject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        void TreeProjectMouseClick(object sender, MouseEventArgs e)
        {
            // Context menus open on the click, while dragging starts on MouseDown so that it
            // begins as soon as the button is pressed.
            if (e.Button == MouseButtons.Right)
            {
                HandleRightClick(sender, e);
            }
        }

        void TreeProjectMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                HandleLeftClick(sender, e);
            }
        }

        void PerformDragDropOperation(ModelObjectTreeNode<DataStream> dsNode)
        {
            // The image list is assigned on every drag so the helper always draws from the tree's
            // current images, including ones registered after construction.
            _dragDropHelper.ImageList = _treeImages;
            _dragDropHelper.StartDrag(dsNode.ImageIndex, 8, 8);

            var dataObject = new DataObject(dsNode.ModelObject);
            // DoDragDrop blocks until the drop finishes or is cancelled. Only after that do
            // CompleteDrag and the reselection run.
            _treeProject.DoDragDrop(dataObject, DragDropEffects.Move);

            _dragDropHelper.CompleteDrag();

            // The dragged node is selected after the drop, so the press that started the drag
            // still selects it.
            _treeProject.SelectedNode = dsNode;
        }

        void PerformDragDropOperation(object data, TreeNode node)
        {
            _dragDropHelper.ImageList = _treeImages;
            _dragDropHelper.StartDrag(node.ImageIndex, 8, 8);

            var dataObject = new DataObject(data);
            _treeProject.DoDragDrop(dataObject, DragDropEffects.Move);

            _dragDropHelper.CompleteDrag();

            _treeProject.SelectedNode = node;
        }

        void HandleLeftClick(object sender, MouseEventArgs e)
        {
            // GetNodeAt returns null over empty space. Both casts then give null and nothing is
            // dragged.
            var node = _treeProject.GetNodeAt(e.Location);

            var dataStreamProperty = node as DataStreamPropertyTreeNode;
            var dataStreamNode = node as ModelObjectTreeNode<DataStream>;

            // Property nodes are tested first and drag a DataStreamProperty of the stream and
            // property name. Plain data stream nodes drag the DataStream itself.
            if (dataStreamProperty != null)
                PerformDragDropOperation(new DataStreamProperty(dataStreamProperty.ModelObject, dataStreamProperty.PropertyName), node);   
            else if(dataStreamNode != null)
                PerformDragDropOperation(dataStreamNode);
        }

        /// <summary>
        /// Handles the DragOver event of the _treeProject control additionally setting the drag and drop effect.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        void TreeProjectDragOver(object sender, DragEventArgs e)
        {
            // Move is offered over the whole tree, whatever data is being dragged.
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Handles the give feedback event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.GiveFeedbackEventArgs"/> instance containing the event data.</param>
        void TreeProjectGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // GiveFeedback fires repeatedly for the whole drag, so the helper is updated on each
            // call.
            _dragDropHelper.DragDrop();
        }

        /// <summary>
        /// Handles the click event for when you right-click a tree view node.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        void HandleRightClick(object sender, MouseEventArgs e)
        {
            // The direct cast throws InvalidCastException for a node that is not a PvTreeNode. A
            // click on empty space yields null and shows no menu.
            var node = (PvTreeNode)_treeProject.GetNodeAt(e.Location);
            if (node != null) node.DisplayContextMenu();
        }
        
        /// <summary>
        /// Called then the user changes the Selected domain object (selects a new domain object in the view).
        /// </summary>
        /// <param name="selectedDomainObject">The selected domain object.</param>
        void OnUserChangedSelectedDomainObject(object selectedDomainObject)
        {
            // Passing null here tells listeners that no domain object is selected.
            if (UserChangedSelectedDomainObject != null)
                UserChangedSelectedDomainObject(this, new UserChangedSelectedDomainObjectEventArgs(selectedDomainObject));
        }

        void TreeProjectNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x204E: // Reflected WM_NOTIFY
                var nmhdr = (Win32.NMHDR)m.GetLParam(typeof (Win32.NMHDR));
                break;
            }

            base.WndProc(ref m);
        }
    }
}
