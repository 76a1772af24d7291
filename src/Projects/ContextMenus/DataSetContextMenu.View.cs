using ComponentFactory.Krypton.Toolkit;

namespace TorteDex.SensorExplorer.Views.Projects.ContextMenus
{
    internal partial class DataSetContextMenu
    {
        /// <summary>
        /// Builds the View submenu: a graph of each recorded stream the program can graph.
        /// </summary>
        private void SetupViewMenu()
        {
            _miView = new KryptonContextMenuItem("View");
        }
    }
}
