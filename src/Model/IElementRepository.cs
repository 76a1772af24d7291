using System;
using System.Collections;
using System.Collections.Specialized;
using TorteDex.SensorExplorer.Model.Ui.Properties;

namespace TorteDex.SensorExplorer.Model
{
    /// <summary>
    /// The elements of the program (sensors, data sets) by type id, their UI properties, and the
    /// primary selection.
    /// </summary>
    public interface IElementRepository
    {
        event EventHandler<SingleValueEventArgs<object>> PrimarySelectedElementChanged;

        object PrimarySelectedElement { get; }

        void RegisterElementListChangedListener(string typeId, NotifyCollectionChangedEventHandler listener);

        IEnumerable RetrieveElementList(string typeId);

        bool DoUiPropertiesExistForElement(object element);

        IUiProperties RetrieveUiProperties(object element);
    }
}
