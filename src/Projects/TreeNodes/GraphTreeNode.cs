using System;
using System.Collections.Specialized;
using System.ComponentModel;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Graphing;
using TorteDex.SensorExplorer.Views.Projects.ContextMenus;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    /// <summary>
    /// Exposes the settings for an instance of the <see cref="Graph"/> class.
    /// </summary>
    internal class GraphTreeNode : ModelObjectTreeNode<Graph>
    {
        ///////////////////////////////////////////////////////////////
        #region Events


        /// <summary>
        /// Raised when a user requests this graph to be removed from the
        /// project.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<Graph>> RequestRemoveGraph;


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Fields

        private PvTreeNode _nodePlots;
        /// <summary>
        /// These folder nodes are created in CreateTopLevelFolders but are not added to Nodes here.
        /// </summary>
        private PvTreeNode _nodeXAxes;
        private PvTreeNode _nodeYAxes;

        #endregion
        ///////////////////////////////////////////////////////////////
        #region Constructors and Destructor


        /// <summary>
        /// Creates a new instance of the <see cref="GraphTreeNode"/> class.
        /// </summary>
        public GraphTreeNode(ProjectView associatedProjectView, Graph graph) : base(associatedProjectView, graph, PvUtils.GraphImageIndex)
        {
            // Subscribes before the initial load, so name changes and plot additions that arrive
            // after construction are also reflected.
            ModelObject.PropertyChanged += GraphPropertyChanged;
            ModelObject.Plots.CollectionChanged += PlotsCollectionChanged;

            // Renaming goes through GetLabelEditValue and SetLabelEditValue rather than editing
            // the node text directly, so the label always comes from the model.
            AllowModifyingText = false;
            CreateTopLevelFolders();
            // Sets the initial label; later changes arrive through GraphPropertyChanged.
            SyncGraphName();

            // Create tree nodes for all existing content in the plot
            foreach (Plot plot in ModelObject.Plots)
            {
                LoadPlotNode(plot);
            }

            // Create tree nodes for all existing content in the axes
            foreach (Axis xAxis in ModelObject.XAxes)
            {
                LoadXAxisNode(xAxis);
            }
            foreach (Axis yAxis in ModelObject.YAxes)
            {
                LoadYAxisNode(yAxis);
            }
        }


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Event Handlers


        /// <inheritdoc />
        public override void DisplayContextMenu()
        {
            GraphContextMenu contextMenu = new GraphContextMenu(ModelObject);
            // Each menu is new, so this subscription lives only as long as that menu and handlers
            // do not pile up on the node.
            contextMenu.RequestRemoveGraph += ContextMenuRequestRemoveGraph;
            contextMenu.Show(this);
        }

        private void ContextMenuRequestRemoveGraph(object sender, SingleValueEventArgs<Graph> e)
        {
            // Passes the menu's event arguments on unchanged, so listeners receive the graph the
            // menu was built for.
            OnRequestRemoveGraph(e);
        }

        /// <summary>
        /// Called when the connect agent needs to get the current editable
        /// value.
        /// </summary>
        /// <returns>
        /// The string to edit for the label of this node.
        /// </returns>
        public override string GetLabelEditValue()
        {
            return ModelObject.Name;
        }


        /// <summary>
        /// Called when the connect agent wants to set the new value after
        /// editing the label.
        /// </summary>
        /// <param name="userSuppliedValue">
        /// The new value.  Never null or empty.
        /// </param>
        public override void SetLabelEditValue(string userSuppliedValue)
        {
            // Setting the model name raises PropertyChanged, and GraphPropertyChanged then updates
            // the node text.
            ModelObject.Name = userSuppliedValue;
        }

        #endregion
        ///////////////////////////////////////////////////////////////
        #region Helper functions


        private void CreateTopLevelFolders()
        {
            _nodePlots = new PvTreeNode(AssociatedProjectView, "Plots", PvUtils.FolderImageIndex);
            _nodePlots.AllowModifyingText = false;

            _nodeXAxes = new PvTreeNode(AssociatedProjectView, "X-Axes", PvUtils.FolderImageIndex);
            _nodeXAxes.AllowModifyingText = false;

            _nodeYAxes = new PvTreeNode(AssociatedProjectView, "Y-Axes", PvUtils.FolderImageIndex);
            _nodeYAxes.AllowModifyingText = false;
        }


        private void LoadXAxisNode(Axis xAxis)
        {  
        }


        private void LoadYAxisNode(Axis yAxis)
        {
            
        }

        /// <summary>
        /// Add and Reset load plot nodes; a Remove has no node to take away, as LoadPlotNode makes
        /// none. Replace and Move throw NotSupportedException, so the model must not raise them
        /// while this node is subscribed.
        /// </summary>
        private void PlotsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (object item in e.NewItems)
                    {
                        LoadPlotNode((Plot)item);
                    }
                    break;

                // Reset carries no item list, so the current Plots collection is walked again in
                // full.
                case NotifyCollectionChangedAction.Reset:
                    foreach (Plot plot in ModelObject.Plots)
                    {
                        LoadPlotNode(plot);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    break;

                default:
                    throw new NotSupportedException();
            }
        }


        private void LoadPlotNode(Plot p)
        {   
        }


        private void GraphPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only "Name" affects the node; all other property changes are ignored.
            switch (e.PropertyName)
            {
                case "Name":
                    SyncGraphName();
                    break;
            }
        }

        #endregion
        ///////////////////////////////////////////////////////////////
        #region Event raising functions


        private void OnRequestRemoveGraph(SingleValueEventArgs<Graph> e)
        {
            // The delegate is copied first, so a handler removed between the check and the call
            // cannot cause a null call.
            EventHandler<SingleValueEventArgs<Graph>> handler = RequestRemoveGraph;
            if (handler!=null)
            {
                handler(this, e);
            }
        }


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Synchronizations


        /// <summary>
        /// Synchronizes the name of the graph with the tree node.
        /// </summary>
        private void SyncGraphName()
        {
            Text = ModelObject.Name;
        }


        #endregion
    }
}
