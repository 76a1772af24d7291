using System;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Graphing;

namespace TorteDex.SensorExplorer.Views.Projects.ContextMenus
{
    /// <summary>
    /// A context menu over a graph.
    /// </summary>
    internal class GraphContextMenu : KryptonContextMenu
    {
        /// <summary>
        /// The graph is kept so that the remove request can name it; it is passed on as given, with
        /// no null check.
        /// </summary>
        public GraphContextMenu(Graph graph)
        {
            Graph = graph;
            var command = new KryptonContextMenuItem("Remove");
            command.Click += RemoveGraphClick;
            Items.Add(new KryptonContextMenuItems(new KryptonContextMenuItem[] {
                command
            }));
        }
        
        /// <summary>
        /// The request to remove a graph.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<Graph>> RequestRemoveGraph;

        /// <summary>
        /// Gets the graph this context menu is over.
        /// </summary>
        public Graph Graph { get; private set; }

        private void RemoveGraphClick(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing, and no error is raised.
            if(RequestRemoveGraph != null)
            {
                RequestRemoveGraph(this, new SingleValueEventArgs<Graph>(Graph));
            }
        }
    }
}
