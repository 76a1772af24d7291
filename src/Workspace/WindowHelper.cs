/*
 * Wraps a Krypton docking manager. It greys out or restores each cell the manager lists by setting
 * Enabled, and it turns six of the manager's layout events into one WindowConfigurationChanged
 * event that carries no details.
 */
using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Docking;
using TorteDex.SensorExplorer.Views.Workspace;

namespace TorteDex.SensorExplorer.Views.Main
{
    /// <summary>
    /// Greys the docked windows of the workspace out and back, and tells when the layout of the
    /// docked and floating windows changes.
    /// </summary>
    public class WindowHelper
    {
        private readonly KryptonDockingManager _dockingManager;

        public event EventHandler WindowConfigurationChanged;

        public WindowHelper(KryptonDockingManager dockingManager, WorkspaceView owner)
        {
            _dockingManager = dockingManager;
            // These subscriptions are never undone, so the manager keeps a reference to this
            // helper for as long as the manager lives.
            _dockingManager.DockspaceAdding += (s, e) => OnWindowConfigurationChanged();
            _dockingManager.DockspaceRemoved += (s, e) => OnWindowConfigurationChanged();
            _dockingManager.FloatspaceAdding += (s, e) => OnWindowConfigurationChanged();
            _dockingManager.FloatspaceRemoved += (s, e) => OnWindowConfigurationChanged();
            _dockingManager.DockspaceCellAdding += (s, e) => OnWindowConfigurationChanged();
            _dockingManager.DockspaceCellRemoved += (s, e) => OnWindowConfigurationChanged();
        }

        public void DimWindows()
        {
            SetCellsEnabled(false);
        }

        public void UnDimWindows()
        {
            SetCellsEnabled(true);
        }

        private void SetCellsEnabled(bool enabled)
        {
            // The cells are read again on each call, so a cell added after dimming stays enabled
            // until the next call.
            foreach (Control cell in _dockingManager.Cells)
            {
                cell.Enabled = enabled;
            }
        }

        private void OnWindowConfigurationChanged()
        {
            if (WindowConfigurationChanged != null)
            {
                WindowConfigurationChanged(this, EventArgs.Empty);
            }
        }
    }
}
