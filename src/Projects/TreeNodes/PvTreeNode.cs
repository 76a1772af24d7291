using System.Windows.Forms;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    /// <summary>
    /// A base class for all nodes that appear in the project view tree.
    /// </summary>
    internal class PvTreeNode : TreeNode
    {
        public PvTreeNode()
        {
            CommonInitialization();
        }

        public PvTreeNode(string text) : base(text)
        {
            CommonInitialization();
        }

        /// <summary>
        /// The same index is used for the normal and the selected image, so the icon does not
        /// change on selection.
        /// </summary>
        public PvTreeNode(ProjectView associatedProjectView, string text, int imageIndex) : base(text, imageIndex, imageIndex)
        {
            AssociatedProjectView = associatedProjectView;
            CommonInitialization();
        }

        /// <summary>
        /// By default with a PvTreeNode, label editing is allowed.
        /// If you are creating a derived class that does not want label editing,
        /// set this property to false.
        /// </summary>
        public bool AllowModifyingText { get; set; }

        /// <summary>
        /// Gets the project view that this tree node belongs to.
        /// </summary>
        public ProjectView AssociatedProjectView { get; private set; }

        /// <summary>
        /// Override to allow the tree node to display a custom context menu.
        /// </summary>
        public virtual void DisplayContextMenu()
        {
        }

        /// <summary>
        /// Every constructor calls this, so label editing defaults to allowed unless a derived
        /// class turns it off after the base constructor has run.
        /// </summary>
        private void CommonInitialization()
        {
            AllowModifyingText = true;
        }

        /// <summary>
        /// Override to return the value to use to allow label editing functionality.
        /// </summary>
        /// <returns>The value to edit.</returns>
        public virtual string GetLabelEditValue()
        {
            // A node that leaves AllowModifyingText true must override this method and
            // SetLabelEditValue, or editing it throws.
            throw new System.InvalidOperationException("The method GetLabelEditValue must be overridden if label editing is allowed");
        }

        /// <summary>
        /// Override to set the value associated with a tree node.
        /// </summary>
        /// <param name="userSuppliedValue">The value the user entered when editing a node.</param>
        public virtual void SetLabelEditValue(string userSuppliedValue)
        {
            throw new System.InvalidOperationException("The method SetLabelEditValue must be overridden if label editing is allowed");
        }
    }

    /// <summary>
    /// A base class for tree nodes that represent some data object associated with a project view.
    /// </summary>
    internal class ModelObjectBaseTreeNode : PvTreeNode
    {
        /// <summary>
        /// The text is null here; derived nodes are expected to set Text themselves.
        /// </summary>
        public ModelObjectBaseTreeNode(ProjectView associatedProjectView, object modelObjectBase, int imageIndex) : base(associatedProjectView, null, imageIndex)
        {
            ModelObjectBase = modelObjectBase;
        }

        public object ModelObjectBase { get; private set; }
    }

    /// <summary>
    /// Represents a node that is associated with a concrete data object.
    /// </summary>
    /// <typeparam name="T">The type of modle object that is associated with this tree node.</typeparam>
    internal class ModelObjectTreeNode<T> : ModelObjectBaseTreeNode
    {
        public ModelObjectTreeNode(ProjectView associtatedProjectView, T modelObject, int imageIndex) : base (associtatedProjectView, modelObject, imageIndex)
        {
        }

        public T ModelObject
        {
            get
            {
                // The cast is always valid because the only base constructor value passed in comes
                // from this typed constructor.
                return ((T)ModelObjectBase);
            }
        }
    }
}
