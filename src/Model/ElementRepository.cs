/*
 * Keeps the program's elements in one observable collection per type id, created on first use by
 * any method that names the type. It also tracks one primary selection, and raises
 * PrimarySelectedElementChanged only when the selected reference changes. RemoveElement clears a
 * matching selection before removing the element, so selection listeners run while the element is
 * still listed. RetrieveUiProperties picks a property page by the element's runtime type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.Graphing;
using TorteDex.SensorExplorer.Model.Graphs;
using TorteDex.SensorExplorer.Model.Ui.Properties;
using TorteDex.SensorExplorer.Views.ItemProperty.UiProperties;

namespace TorteDex.SensorExplorer.Model
{
    public class ElementRepository : IElementRepository
    {
        /// <summary>
        /// GetList adds lists and nothing removes them, so a registered listener stays attached for
        /// the repository's lifetime.
        /// </summary>
        private readonly Dictionary<string, ObservableCollection<object>> _elementLists = new Dictionary<string, ObservableCollection<object>>();
        private readonly IDataSystem _dataSystem;
        private object _primarySelectedElement;

        public ElementRepository(IDataSystem dataSystem)
        {
            _dataSystem = dataSystem;
        }

        public event EventHandler<SingleValueEventArgs<object>> PrimarySelectedElementChanged;

        public object PrimarySelectedElement
        {
            get { return _primarySelectedElement; }
            set
            {
                // This is a reference comparison on object, so assigning the current element again
                // raises no event.
                if (_primarySelectedElement == value) return;
                _primarySelectedElement = value;
                if (PrimarySelectedElementChanged != null)
                {
                    PrimarySelectedElementChanged(this, new SingleValueEventArgs<object>(value));
                }
            }
        }

        public void AddElement(string typeId, object element)
        {
            GetList(typeId).Add(element);
        }

        /// <summary>
        /// Removes the element, and clears the selection of it first.
        /// </summary>
        public void RemoveElement(string typeId, object element)
        {
            if (PrimarySelectedElement == element)
            {
                PrimarySelectedElement = null;
            }
            GetList(typeId).Remove(element);
        }

        public void RegisterElementListChangedListener(string typeId, NotifyCollectionChangedEventHandler listener)
        {
            // The list exists before any element is added, so the listener also hears the first
            // later add.
            GetList(typeId).CollectionChanged += listener;
        }

        public IEnumerable RetrieveElementList(string typeId)
        {
            // Returns the live collection; a type id that was never used gives an empty list.
            return GetList(typeId);
        }

        public bool DoUiPropertiesExistForElement(object element)
        {
            return element is DataStream || element is IDataSet || element is Graph;
        }

        public IUiProperties RetrieveUiProperties(object element)
        {
            var dataSet = element as IDataSet;
            if (dataSet != null)
            {
                return new DataSetProperties(dataSet, _dataSystem);
            }
            var graph = element as Graph;
            if (graph != null)
            {
                // An empty set of followers means property changes apply to this graph only.
                return new GraphProperties(graph, new Graph[0]);
            }
            // Anything that is neither an IDataSet nor a Graph is cast to DataStream, which throws
            // InvalidCastException for any other type, so check DoUiPropertiesExistForElement
            // first.
            return new DataStreamProperties((DataStream)element);
        }

        private ObservableCollection<object> GetList(string typeId)
        {
            ObservableCollection<object> list;
            if (!_elementLists.TryGetValue(typeId, out list))
            {
                list = new ObservableCollection<object>();
                _elementLists.Add(typeId, list);
            }
            return list;
        }
    }
}
