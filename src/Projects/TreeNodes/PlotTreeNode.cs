/*
 * Shows a plot as a tree node whose text tracks the plot's name. The constructor subscribes to the
 * plot's property changes and then copies the current name. Each later "Name" change copies it
 * again, and changes to other properties are ignored.
 */
using System.ComponentModel;
using TorteDex.SensorExplorer.Model.Graphing;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    internal class PlotTreeNode : ModelObjectTreeNode<Plot>
    {
        public PlotTreeNode(ProjectView associatedProjectView, Plot plot) : base(associatedProjectView, plot, PvUtils.PlotImageIndex)
        {
            ModelObject.PropertyChanged += PlotPropertyChanged;
            AllowModifyingText = false;
            SyncPlotName();
        }

        private void PlotPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Name":
                    SyncPlotName();
                    break;
            }
        }


        /// <summary>
        /// Synchronizes the name of the plot with the tree node.
        /// </summary>
        private void SyncPlotName()
        {
            // The node text is the plain plot name, with no prefix or marker.
            Text = ModelObject.Name;
        }
    }
}
