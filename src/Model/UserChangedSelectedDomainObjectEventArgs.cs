using System;

namespace TorteDex.SensorExplorer.Model
{
    public class UserChangedSelectedDomainObjectEventArgs : EventArgs
    {
        public UserChangedSelectedDomainObjectEventArgs(object selectedDomainObject)
        {
            SelectedDomainObject = selectedDomainObject;
        }

        /// <summary>
        /// The selected object, or null for no selection.
        /// </summary>
        public object SelectedDomainObject { get; private set; }
    }
}
