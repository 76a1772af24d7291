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

    internal class UserDataStreamsFolderContextMenu : KryptonContextMenu
    {
        public UserDataStreamsFolderContextMenu()
        {
            var newDerived = new KryptonContextMenuItem("New Derived Data Stream...");
            newDerived.Click += (s, e) => { if (RequestNewDerivedDataStream != null) RequestNewDerivedDataStream(this, EventArgs.Empty); };
            Items.Add(new KryptonContextMenuItems(new[] { newDerived }));
        }

        public event EventHandler RequestNewDerivedDataStream;
    }

    internal class ViewsFolderContextMenu : KryptonContextMenu
    {
        public ViewsFolderContextMenu()
        {
            var newMap = new KryptonContextMenuItem("New Map...");
            newMap.Click += (s, e) => { if (RequestNewMap != null) RequestNewMap(this, EventArgs.Empty); };
            Items.Add(new KryptonContextMenuItems(new[] { newMap }));
        }

        public event EventHandler RequestNewMap;
    }

    /// <summary>
    /// The menu of a data stream node. A data stream offers no commands of its own.
    /// </summary>
    internal class DataStreamContextMenu : KryptonContextMenu
    {
        public DataStreamContextMenu(DataStream dataStream)
        {
            DataStream = dataStream;
        }

        public DataStream DataStream { get; private set; }
    }
}
