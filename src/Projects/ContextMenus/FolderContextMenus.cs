using System;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.ProgramSystem;

namespace TorteDex.SensorExplorer.Views.Projects.ContextMenus
{
    internal class DataSetsFolderContextMenu : KryptonContextMenu
    {
        public DataSetsFolderContextMenu(IProgram program, IElementRepository elementRepository)
        {
            var importDataLog = new KryptonContextMenuItem("Import Data Log...");
            importDataLog.Click += (s, e) => { if (RequestImportDataLog != null) RequestImportDataLog(this, EventArgs.Empty); };
            Items.Add(new KryptonContextMenuItems(new[] { importDataLog }));
        }

        public event EventHandler RequestImportDataLog;
    }

    /// <summary>
    /// The menu of a data streams folder: it offers no commands (no derived data stream is made).
    /// </summary>
    internal class UserDataStreamsFolderContextMenu : KryptonContextMenu
    {
        public event EventHandler RequestNewDerivedDataStream;
    }

    /// <summary>
    /// The menu of the Views folder, which is never added to the tree: it offers no commands.
    /// </summary>
    internal class ViewsFolderContextMenu : KryptonContextMenu
    {
        public event EventHandler RequestNewMap;
    }

    /// <summary>
    /// The menu of a data stream node. A data stream offers no commands of its own.
    /// </summary>
    internal class DataStreamContextMenu : KryptonContextMenu
    {
        public DataStreamContextMenu(DataStream dataStream)
        {
        }
    }
}
