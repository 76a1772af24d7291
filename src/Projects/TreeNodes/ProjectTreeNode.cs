using System;
using TorteDex.SensorExplorer.Model.Projects;
using TorteDex.SensorExplorer.Views.Projects.ContextMenus;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    /// <summary>
    /// Exposes a user interface for an instance of the
    /// <see cref="Project"/> class.
    /// </summary>
    internal class ProjectTreeNode : ModelObjectTreeNode<Project>
    {
        ///////////////////////////////////////////////////////////////
        #region Events


        /// <summary>
        /// Raised when the user requests to add a graph to the project.
        /// </summary>
        public event EventHandler RequestAddGraph;

        /// <summary>
        /// Raised when the user requests to add a sensor to the project.
        /// </summary>
        public event EventHandler RequestAddSensor;


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Constructors and Destructor


        /// <summary>
        /// Creates a new instance of the <see cref="ProjectTreeNode"/>
        /// class.
        /// </summary>
        /// <param name="associatedProjectView">
        /// The <see cref="ProjectView"/> instance associated with this
        /// user interface instance.
        /// </param>
        /// <param name="project">
        /// The project represented by this view.
        /// </param>
        public ProjectTreeNode(ProjectView associatedProjectView, Project project) : base(associatedProjectView, project, PvUtils.ProjectImageIndex)
        {
            // Keeps the label up to date with both renames and changes to the saved state.
            ModelObject.PropertyChanged += ProjectPropertyChanged;

            // Shows the initial label, including the unsaved marker when the project starts
            // unsaved.
            SyncProjectName();
        }


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Event Handling Functions


        /// <summary>
        /// Called when the connect agent needs to get the current editable
        /// value.
        /// </summary>
        /// <returns>
        /// The string to edit for the label of this node.
        /// </returns>
        public override string GetLabelEditValue()
        {
            return ModelObject.Name;
        }

        /// <inheritdoc/>
        public override void SetLabelEditValue(string userSuppliedValue)
        {
            // Setting the model name raises PropertyChanged, and ProjectPropertyChanged then
            // rebuilds the label.
            ModelObject.Name = userSuppliedValue;
        }

        /// <summary>
        /// Called when the user right-clicks on this tree node to bring up the
        /// context menu specific to this instance.
        /// </summary>
        public override void DisplayContextMenu()
        {
            // A new menu is built and wired on every right-click, so handlers do not build up on a
            // shared menu.
            ProjectContextMenu contextMenu = new ProjectContextMenu();
            contextMenu.RequestAddSensor += ContextMenuRequestAddSensor;
            contextMenu.RequestAddGraph += ContextMenuRequestAddGraph;
            contextMenu.Show(this);
        }

        private void ContextMenuRequestAddGraph(object sender, EventArgs e)
        {
            // Raised with this node as the sender rather than the menu, so listeners can tell
            // which project node asked.
            RaiseRequestAddGraph(this, EventArgs.Empty);
        }

        private void ContextMenuRequestAddSensor(object sender, EventArgs e)
        {
            RaiseRequestAddSensor(this, EventArgs.Empty);
        }


        /// <summary>
        /// Called when the project changes.
        /// </summary>
        private void ProjectPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Name":
                // A change in saved state alters the trailing "*" on the label, so it rebuilds the
                // label the same way a rename does.
                case "IsSaved":
                    SyncProjectName();
                    break;
            }
        }


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Event invocation


        private void RaiseRequestAddGraph(object sender, EventArgs e)
        {
            // The delegate is copied first, so a handler removed between the check and the call
            // cannot cause a null call.
            EventHandler handler = RequestAddGraph;
            if (handler != null) 
                handler(sender, e);
        }
        private void RaiseRequestAddSensor(object sender, EventArgs e)
        {
            EventHandler handler = RequestAddSensor;
            if (handler != null) 
                handler(sender, e);
        }
        #endregion
        ///////////////////////////////////////////////////////////////
        #region Synchronizations
        

        /// <summary>
        /// Called when the name of the project changes and this needs to be
        /// synchronized in the view.
        /// </summary>
        private void SyncProjectName()
        {
            // A project named Demo shows as "Project 'Demo'" once saved, and as "Project 'Demo'*"
            // while it has unsaved changes.
            Text = string.Format("Project '{0}'{1}", 
                ModelObject.Name,
                !ModelObject.IsSaved ? "*" : "");
        }


        #endregion
    }
}
