using System.ComponentModel;
using System.Windows.Forms;
using TorteDex.SensorExplorer.Model;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    /// <summary>
    /// Exposes a user interface for an instance of the
    /// <see cref="IPollingAgent"/> interface.
    /// </summary>
    internal class PollingAgentTreeNode : TreeNode
    {
        ///////////////////////////////////////////////////////////////
        #region Properties


        /// <summary>
        /// Gets the underlying polling agent.
        /// </summary>
        public IPollingAgent PollingAgent { get; private set; }


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Constructors and Destructor


        /// <summary>
        /// Creates a new instance of the <see cref="PollingAgentTreeNode"/>
        /// class.
        /// </summary>
        /// <param name="pollingAgent">
        /// The polling agent instance associated with the user interface
        /// instance being instantiated.
        /// </param>
        public PollingAgentTreeNode(IPollingAgent pollingAgent)
        {
            // The agent must not be null, because it is used immediately on the next line.
            PollingAgent = pollingAgent;
            PollingAgent.PropertyChanged += PollingAgentPropertyChanged;
            
            // The name is read once here; later name changes are not tracked, since the handler
            // only reacts to "IsPolling".
            Text = PollingAgent.Name;

            // Sets the icon from the current state so the node is correct before any change event
            // arrives.
            SyncPollingRunningStatus();
        }


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Event Handlers


        /// <summary>
        /// Called when any property of the polling agent changes.
        /// </summary>
        private void PollingAgentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only the polling state changes the icon; other properties are ignored.
                case "IsPolling":
                    SyncPollingRunningStatus();
                    break;
            }
        }


        #endregion
        ///////////////////////////////////////////////////////////////
        #region Synchronizations


        /// <summary>
        /// Synchronizes the polling agent's polling status with this tree
        /// node.
        /// </summary>
        private void SyncPollingRunningStatus()
        {
            // 8=Inactive; 9=Active
            int i = PollingAgent.IsPolling ? PvUtils.PollingAgentRunningImageIndex : PvUtils.PollingAgentStoppedImageIndex;

            // Both indexes are set to the same value, so the icon does not change when the node is
            // selected.
            ImageIndex = i;
            SelectedImageIndex = i;
        }


        #endregion
    }
}
