/*
 * Represents a graph in the project tree under the fixed label "(all graphs)". It creates Plots,
 * X-Axes and Y-Axes folder nodes and passes each plot and axis the graph holds to a per-item load
 * method. It also listens to the graph's plot collection through INotifyCollectionChanged, so
 * plots added later, or the whole list after a reset, go through the same LoadPlotNode path used
 * at construction.
 */
using System;
using System.Collections.Specialized;
using TorteDex.SensorExplorer.Model.Graphing;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    /// <summary>
    /// A tree node representing all graphs (including plots, time-based axes, and value-based axes).
    /// </summary>
    internal class AllGraphsTreeNode : ModelObjectTreeNode<Graph>
    {
        private PvTreeNode _nodePlots;
        private PvTreeNode _nodeXAxes;
        private PvTreeNode _nodeYAxes;

        /// <summary>
        /// The cast throws InvalidCastException if the graph's Plots collection does not implement
        /// INotifyCollectionChanged.
        /// </summary>
        public AllGraphsTreeNode(ProjectView associatedProjectView, Graph graph) : base(associatedProjectView, graph, PvUtils.GraphImageIndex)
        {
            ((INotifyCollectionChanged)this.ModelObject.Plots).CollectionChanged += PlotsCollectionChanged;

            CreateTopLevelFolders();

            foreach (var p in this.ModelObject.Plots)
            {
                LoadPlotNode(p);
            }

            foreach (var x in this.ModelObject.XAxes)
            {
                LoadXAxisNode(x);
            }

            foreach(var y in this.ModelObject.YAxes)
            {
                LoadYAxisNode(y);
            }

            // The label is fixed rather than taken from the graph, and label editing is turned
            // off.
            this.Text = "(all graphs)";
            this.AllowModifyingText = false;
        }

        private void CreateTopLevelFolders()
        {
            _nodePlots = new PvTreeNode(this.AssociatedProjectView, "Plots", PvUtils.FolderImageIndex);
            _nodePlots.AllowModifyingText = false;

            _nodeXAxes = new PvTreeNode(this.AssociatedProjectView, "X-Axes", PvUtils.FolderImageIndex);
            _nodeXAxes.AllowModifyingText = false;

            _nodeYAxes = new PvTreeNode(this.AssociatedProjectView, "Y-Axes", PvUtils.FolderImageIndex);
            _nodeYAxes.AllowModifyingText = false;
        }

        private void LoadXAxisNode(Axis xAxis)
        {
        }

        private void LoadYAxisNode(Axis yAxis)
        {
        }

        private void PlotsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add and Reset load plot nodes; a Remove has no node to take away, as LoadPlotNode
            // makes none. Replace and Move throw.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var o in e.NewItems)
                    {
                        // Each new item is cast to Plot, so an item of any other type throws
                        // InvalidCastException.
                        LoadPlotNode((Plot)o);
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // A Reset carries no item list, so every plot now in ModelObject.Plots is
                    // loaded again.
                    foreach (var p in this.ModelObject.Plots)
                    {
                        LoadPlotNode(p);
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
    }
}
