using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model.Graphs;

namespace TorteDex.SensorExplorer.Views.Projects.ContextMenus
{
    internal partial class DataSetContextMenu
    {
        /// <summary>
        /// Builds the View submenu: a graph of each recorded stream the program can graph, and
        /// the Accuracy graph where the uncertainty streams were recorded.
        /// </summary>
        private void SetupViewMenu()
        {
            _miView = new KryptonContextMenuItem("View");
            foreach (var streamGraph in GraphingSystem.StreamGraphs)
            {
                TryAddingGraphView(streamGraph.Key, streamGraph.Value[0], _program.ShowDataSetGraph);
            }
            TryAddingGraphView("Accuracy", "PositionUncertainty", "AttitudeUncertainty", "VelocityUncertainty");
        }
    }
}
