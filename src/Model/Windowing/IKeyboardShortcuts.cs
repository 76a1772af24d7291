using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorteDex.SensorExplorer.Model.Windowing
{
    public interface IKeyboardShortcuts
    {
        /// <summary>
        /// Registers each key with the handler it runs.
        /// </summary>
        void RegisterKeyboardShortcuts(IDictionary<Keys, EventHandler> keyboardShortcuts);
    }
}
