using System;

namespace TorteDex.SensorExplorer.Views.Projects.ContextMenus
{
    /// <summary>
    /// Provides user interface allowing users to add sensors, plots and graphs
    /// to an existing project.
    /// </summary>
    internal class ProjectContextMenu : ComponentFactory.Krypton.Toolkit.KryptonContextMenu
    {
        ///////////////////////////////////////////////////////////////
        #region Events


        /// <summary>
        /// Raised when a user requests a new sensor to be added to the
        /// project.
        /// </summary>
        public event EventHandler RequestAddSensor;


        /// <summary>
        /// Raised when a user requests a new graph to be added to the project.
        /// </summary>
        public event EventHandler RequestAddGraph;


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Constructors and Destructor


        /// <summary>
        /// Creates a new instance of the <see cref="ProjectContextMenu"/> 
        /// class.
        /// </summary>
        public ProjectContextMenu()
        {
            var itemAddSensor = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem("Sensor");
            itemAddSensor.Click += AddSensorClick;

            var itemAddGraph = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem("Graph");
            itemAddGraph.Click += AddGraphClick;

            // Sensor and Graph sit under an "Add" submenu, so both requests are reached through
            // Add.
            var subItems = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems(new[]{itemAddSensor, itemAddGraph});

            var itemAdd = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem("Add");
            itemAdd.Items.Add(subItems);

            var topLevelItems = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems(new[] { itemAdd });

            // Krypton menus hold groups of items, so the single top-level item is wrapped in a
            // KryptonContextMenuItems collection.
            Items.Add(topLevelItems);
        }


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Menu item event handling



        /// <summary>
        /// An event that is raised when the add graph menu item is clicked.
        /// Raises the appropriate events so that other parts of the application
        /// can respond.
        /// </summary>
        private void AddGraphClick(object sender, EventArgs e)
        {
            OnRequestAddGraph();
        }


        /// <summary>
        /// An event that is raised when the add sensor menu item is clicked.
        /// Raises the appropriate events so that other parts of the application
        /// can respond.
        /// </summary>
        private void AddSensorClick(object sender, EventArgs e)
        {
            OnRequestAddSensor();
        }


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Event invocation


        /// <summary>
        /// Called when a user requests that a new sensor is to be added to the
        /// underlying project.
        /// </summary>
        private void OnRequestAddSensor()
        {
            // The delegate is copied first, so a handler removed between the check and the call
            // cannot cause a null call.
            var handler = RequestAddSensor;

            if (handler != null)
            {
                // The menu itself is the sender; ProjectTreeNode forwards the request with itself
                // as the sender.
                handler(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Called when a user requests that a new graph is to be added to the
        /// underlying project.
        /// </summary>
        private void OnRequestAddGraph()
        {
            // The same copy-then-check pattern as OnRequestAddSensor.
            var handler = RequestAddGraph;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }


        #endregion
    }
}
