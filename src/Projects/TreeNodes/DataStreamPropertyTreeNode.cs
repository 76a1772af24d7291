/*
 * A leaf node that names one property of a DataStream. It shows either the property name itself or
 * separate display text, and label editing is turned off.
 */
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.ProgramSystem;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    class DataStreamPropertyTreeNode : ModelObjectTreeNode<DataStream>
    {
        #region Constructors 

        /// <summary>
        /// Shows the property name itself as the node's text.
        /// </summary>
        public DataStreamPropertyTreeNode(ProjectView associatedProjectView, DataStream ds, string propertyName)
            : this(associatedProjectView, ds, propertyName, propertyName)
        {}

        public DataStreamPropertyTreeNode(ProjectView associatedProjectView, DataStream ds, string propertyName, string displayAs)
            : base(associatedProjectView, ds, PvUtils.PropertyImageIndex)
        {
            PropertyName = propertyName;
            AllowModifyingText = false;
            Text = displayAs;
        }

        #endregion Constructors 

        #region Public Properties 

        /// <summary>
        /// Set only in the constructor, so it stays fixed for the node's lifetime; it may differ
        /// from the displayed Text.
        /// </summary>
        public string PropertyName
        {
            get;
            private set;
        }
        #endregion Public Properties 
    }
}
