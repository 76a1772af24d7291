using System;
using ComponentFactory.Krypton.Toolkit;

namespace TorteDex.SensorExplorer.Views.Projects.ContextMenus
{
    /// <summary>
    /// A context menu over the graphs folder.
    /// </summary>
    internal class GraphsFolderContextMenu : KryptonContextMenu
    {
        /// <summary>
        /// The menu offers a single command and carries no state, so one instance can serve any
        /// graphs folder.
        /// </summary>
        public GraphsFolderContextMenu()
        {
            var command = new KryptonContextMenuItem("Add Graph");
            command.Click += AddGraphClick;
            Items.Add(new KryptonContextMenuItems(new KryptonContextMenuItem[] {
                command
            }));
        }
        
        /// <summary>
        /// The request to add a graph.
        /// </summary>
        public event EventHandler RequestAddGraph;

        private void AddGraphClick(object sender, EventArgs e)
        {
            // Raised only if someone subscribes; otherwise choosing "Add Graph" has no effect.
            if(RequestAddGraph != null)
            {
                RequestAddGraph(this, EventArgs.Empty);
            }
        }
    }
}
