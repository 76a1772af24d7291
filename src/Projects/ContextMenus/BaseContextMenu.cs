using ComponentFactory.Krypton.Toolkit;

namespace TorteDex.SensorExplorer.Views.Projects.ContextMenus
{
    /// <summary>
    /// A context menu of a project tree node, which knows its project view.
    /// </summary>
    internal class BaseContextMenu : KryptonContextMenu
    {
        public BaseContextMenu(ProjectView associatedProjectView)
        {
            AssociatedProjectView = associatedProjectView;
        }

        protected ProjectView AssociatedProjectView { get; private set; }
    }
}
