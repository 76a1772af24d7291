using System;
using System.Windows.Forms;
using TorteDex.Maths.LinearAlgebra;
using TorteDex.Maths.Navigation;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Views.Projects.ContextMenus;
using TorteDex.SensorExplorer.Model.Graphing;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    /// <summary>
    /// Exposes a user interface for the <see cref="DataStream"/> class.
    /// </summary>
    internal class DataStreamTreeNode : ModelObjectTreeNode<DataStream> 
    {
        ///////////////////////////////////////////////////////////////
        #region Constructors and Destructor


        /// <summary>
        /// Creates a new instance of the <see cref="DataStreamTreeNode"/>
        /// class.
        /// </summary>
        /// <param name="associatedProjectView">
        /// The <see cref="ProjectView"/> instance associated with this
        /// view-model instance.
        /// </param>
        /// <param name="ds">
        /// The <see cref="DataStream"/> instance represented by this view.
        /// </param>
        public DataStreamTreeNode(ProjectView associatedProjectView, DataStream ds) : base(associatedProjectView, ds, PvUtils.DataStreamImageIndex)
        {
            // The node label is fixed to the stream name; users cannot rename a data stream from
            // the tree.
            AllowModifyingText = false;
            
            //
            // Populate the associated properties, if any.
            //
            if (ds.Name == "YawPitchRoll")
            {
                // The name check runs before the type checks, so a stream named "YawPitchRoll"
                // always gets Yaw, Pitch and Roll children, whatever its type.
                Nodes.Add(new DataStreamPropertyTreeNode(AssociatedProjectView, ds, "Yaw"));
                Nodes.Add(new DataStreamPropertyTreeNode(AssociatedProjectView, ds, "Pitch"));
                Nodes.Add(new DataStreamPropertyTreeNode(AssociatedProjectView, ds, "Roll"));
            }
            else if (ds.Type == typeof(Vector3))
            {
                // Each child node binds to one component of the stream's value by property path,
                // here X, Y and Z of a Vector3.
                Nodes.Add(new DataStreamPropertyTreeNode(AssociatedProjectView, ds, "X"));
                Nodes.Add(new DataStreamPropertyTreeNode(AssociatedProjectView, ds, "Y"));
                Nodes.Add(new DataStreamPropertyTreeNode(AssociatedProjectView, ds, "Z"));
            }
            else if (ds.Type == typeof(Location))
            {
                // For locations the path goes one level down into Lla, and a readable caption is
                // passed alongside it, so "Lla.X" shows as "Latitude".
                Nodes.Add(new DataStreamPropertyTreeNode(AssociatedProjectView, ds, "Lla.X", "Latitude"));
                Nodes.Add(new DataStreamPropertyTreeNode(AssociatedProjectView, ds, "Lla.Y", "Longitude"));
                Nodes.Add(new DataStreamPropertyTreeNode(AssociatedProjectView, ds, "Lla.Z", "Altitude"));
            }


            // Runs after the children are added; the label is set once here and is not refreshed
            // later, because this node does not subscribe to name changes.
            SyncDataStreamName();
        }


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Event Handlers


        /// <inheritdoc/>
        public override void DisplayContextMenu()
        {
            // A new menu is built on every request, so it carries no state from an earlier
            // right-click.
            DataStreamContextMenu contextMenu = new DataStreamContextMenu(ModelObject);
            contextMenu.Show(this);
        }


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Synchronizations


        /// <summary>
        /// Synchronizes the name of the data stream with the tree node.
        /// </summary>
        private void SyncDataStreamName()
        {
            Text = ModelObject.Name;
        }


        #endregion
    }
}
