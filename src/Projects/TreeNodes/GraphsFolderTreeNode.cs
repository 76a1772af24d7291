/*
 * Keeps a "Graphs" folder node in step with a graphing system's graph collection. One node for
 * global graph options sits first, followed by one GraphTreeNode per graph. The constructor
 * subscribes to collection changes and then adds nodes for graphs already present. Later Add and
 * Remove notifications create or drop graph nodes. Add requests from the folder menu and remove
 * requests from each graph node are re-raised from this folder, so outside code listens in one
 * place. Each graph node's handler is attached when the node is made and detached when the node is
 * removed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;

using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Graphing;
using TorteDex.SensorExplorer.Model.ProgramSystems;

using TorteDex.SensorExplorer.Views.Projects.ContextMenus;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    internal class GraphsFolderTreeNode : PvTreeNode
    {
        /// <summary>
        /// Supplies the observed graph list and the global options shown by the first child node.
        /// </summary>
        private readonly IGraphingSystem _graphingSystem;
        public event EventHandler RequestAddGraph;
        public event EventHandler<SingleValueEventArgs<Graph>> RequestRemoveGraph;

        public GraphsFolderTreeNode(ProjectView associatedProjectView,IGraphingSystem graphingSystem)
            : base(associatedProjectView, "Graphs", PvUtils.FolderImageIndex)
		{
            this._graphingSystem = graphingSystem;
            ((INotifyCollectionChanged)this._graphingSystem.Graphs).CollectionChanged += this.GraphsCollectionChanged;
            // Added before any graph node, so it holds the first child position.
            AllGraphsTreeNode allGraphsTreeNode = new AllGraphsTreeNode(this.AssociatedProjectView, this._graphingSystem.GlobalGraphOptions);
            this.Nodes.Add(allGraphsTreeNode);
            foreach (Graph graph in this._graphingSystem.Graphs)
            {
                this.GraphAdded(graph);
            }
            this.AllowModifyingText = false;
        }

        public GraphTreeNode GetGraphTreeNode(Graph graph)
        {
            // Single throws when no node holds the graph, or when more than one does. Unlike the
            // data stream folder, this lookup never returns null.
            return (from x in this.Nodes.Cast<ModelObjectTreeNode<Graph>>()
                    where x.ModelObject == graph
                    select x).Cast<GraphTreeNode>().Single<GraphTreeNode>();
        }

        public override void DisplayContextMenu()
        {
            // A new menu on every call, with only its add request wired.
            var contextMenu = new GraphsFolderContextMenu();
            contextMenu.RequestAddGraph += GraphsFolderContextMenuRequestAddGraph;
            contextMenu.Show(this);
        }

        private void GraphsFolderContextMenuRequestAddGraph(object sender, EventArgs e)
        {
            if (this.RequestAddGraph != null)
            {
                this.RequestAddGraph(this, EventArgs.Empty);
            }
        }

        private void GraphAdded(Graph graph)
        {
            GraphTreeNode graphTreeNode = new GraphTreeNode(this.AssociatedProjectView,graph);
            // This handler is detached again in GraphRemoved before the node leaves the tree.
            graphTreeNode.RequestRemoveGraph += this.GraphNodeRequestRemoveGraph;
            this.Nodes.Add(graphTreeNode);
        }

        private void GraphNodeRequestRemoveGraph(object sender, SingleValueEventArgs<Graph> e)
        {
            // Forwards the graph node's own args unchanged, with this folder as sender.
            if (this.RequestRemoveGraph != null)
                this.RequestRemoveGraph(this, e);
        }

        private void GraphRemoved(Graph graph)
        {
            // Only GraphTreeNode children are collected, which skips the global options node. The
            // list is a snapshot, so removals in the second loop do not alter what it walks.
            List<GraphTreeNode> list = new List<GraphTreeNode>();
            foreach (object obj in this.Nodes)
            {
                if (obj is GraphTreeNode)
                {
                    list.Add(obj as GraphTreeNode);
                }
            }
            foreach (GraphTreeNode graphTreeNode in list)
            {
                if (graphTreeNode.ModelObject == graph)
                {
                    graphTreeNode.RequestRemoveGraph -= this.GraphNodeRequestRemoveGraph;
                    this.Nodes.Remove(graphTreeNode);
                }
            }
        }

        private void GraphsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Replace, Move and Reset notifications throw NotSupportedException.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (Graph graph in e.NewItems)
                    {
                        this.GraphAdded(graph);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (Graph graph in e.OldItems)
                    {
                        GraphRemoved(graph);
                    }
                    break;

                default:
                    throw new NotSupportedException();
            }
        }
    }
}
