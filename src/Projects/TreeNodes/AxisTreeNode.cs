/*
 * Shows a graph axis as a tree node whose text is copied once from the axis name at construction,
 * with label editing turned off and no later name tracking.
 */
using TorteDex.SensorExplorer.Model.Graphing;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    /// <summary>
    /// A tree node representing a graph axis.
    /// </summary>
    internal class AxisTreeNode : ModelObjectTreeNode<Axis>
    {
        public AxisTreeNode(ProjectView associatedProjectView, Axis axis, int imageIndex)
            : base(associatedProjectView, axis, imageIndex)
        {
            SyncAxisName();
            AllowModifyingText = false;
        }

        private void SyncAxisName()
        {
            Text = ModelObject.Name;
        }
    }
}
