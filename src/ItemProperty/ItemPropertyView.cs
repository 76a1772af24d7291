/*
 * A user control that shows the properties of whichever element the element repository marks as
 * primary selected, and rebuilds that display on every selection change.
 * SyncPrimarySelectedElement first undoes everything hooked to the previously shown IUiProperties,
 * then picks a new one, shows it in one of three ways, and records it in
 * _currentlyDisplayedPropertyObject for the next round. Change notices raised on other threads are
 * marshalled onto the grid's thread and only refresh the grid. A Sensor's own "UiProperties"
 * change triggers a full re-sync, so the view follows a sensor whose properties object is
 * replaced.
 */
using System;
using System.Windows.Forms;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.ProgramSystems;
using TorteDex.SensorExplorer.Model.Systems;
using TorteDex.SensorExplorer.Model.Ui.Properties;

namespace TorteDex.SensorExplorer.Views.ItemProperty
{
    public partial class ItemPropertyView : UserControl, IItemPropertyView
    {
        readonly IGraphingSystem _graphingSystem;
        readonly ISensorSystem _sensorSystem;
        readonly IElementRepository _elementRepo;

        /// <summary>
        /// The IUiProperties shown by the last sync, or null; the next sync reads it to detach its
        /// listeners and restore the panel.
        /// </summary>
        object _currentlyDisplayedPropertyObject;

        /// <summary>
        /// Set only when the selection was resolved through the Sensor branch, so that its
        /// PropertyChanged subscription can be removed on the next sync.
        /// </summary>
        Sensor _currentSensorPropertiesDisplayed;

        public ItemPropertyView(IGraphingSystem graphingSystem, ISensorSystem sensorSystem, IElementRepository elementRepo)
        {
            _graphingSystem = graphingSystem;
            _sensorSystem = sensorSystem;
            _elementRepo = elementRepo;

            // Must run before the sync below, which uses _propertyGrid and _panelPropertyView.
            InitializeComponent();

            _elementRepo.PrimarySelectedElementChanged += ElementRepoPrimarySelectedElementChanged;

            // Shows the current selection straight away rather than waiting for the first change
            // event; both tracked fields are still null here, so every undo step in the sync does
            // nothing.
            SyncPrimarySelectedElement();
        }

        /// <summary>
        /// Null objects and objects without background notifications are skipped, so this can be
        /// called with whatever was last shown.
        /// </summary>
        void RemovePropertyObjectsPropertyChangedByBackgroundListenerIfNeeded(object propertyObject)
        {
            if (propertyObject == null)
            {
                return;
            }

            if (propertyObject is INotifyPropertyChangedByBackground)
            {
                INotifyPropertyChangedByBackground notifyPropertyChangedByBackground = (INotifyPropertyChangedByBackground)propertyObject;

                notifyPropertyChangedByBackground.PropertyChangedByBackground -= PropertyObjectPropertyChangedByBackground;
            }
        }

        void AddPropertyObjectPropertyChangedByBackgroundListenerIfNeeded(object propertyObject)
        {
            if (propertyObject == null)
            {
                return;
            }

            if (propertyObject is INotifyPropertyChangedByBackground)
            {
                INotifyPropertyChangedByBackground notifyPropertyChangedByBackground = (INotifyPropertyChangedByBackground)propertyObject;
                
                notifyPropertyChangedByBackground.PropertyChangedByBackground += PropertyObjectPropertyChangedByBackground;
            }
        }

        void SyncPrimarySelectedElement()
        {
            // first remove the event listener if needed 
            RemovePropertyObjectsPropertyChangedByBackgroundListenerIfNeeded(_currentlyDisplayedPropertyObject);

            // remove event listener for sensor properties displayed
            if (_currentSensorPropertiesDisplayed != null)
            {
                _currentSensorPropertiesDisplayed.PropertyChanged -= CurrentSensorPropertiesDisplayedPropertyChanged;
                _currentSensorPropertiesDisplayed = null;
            }

            // clear up any current ui properties stuff
            IUiProperties currentUiProperties = _currentlyDisplayedPropertyObject as IUiProperties;
            if (currentUiProperties != null)
            {
                // Both grid modes are unloaded here, though only PropertyGrid mode subscribed
                // RepopulatePropertyGridRequired; removing a handler that was never added has no
                // effect in C#.
                if (currentUiProperties.Mode != UiPropertyMode.UserDefined)
                {
                    currentUiProperties.UnloadPropertyGrid(_propertyGrid);
                    currentUiProperties.RepopulatePropertyGridRequired -= RepopulatePropertyGridRequired;
                }
                else
                {
                    // A user-defined view had replaced the grid in the panel, so the grid is put
                    // back before the next element is shown.
                    _panelPropertyView.Controls.Clear();
                    _panelPropertyView.Controls.Add(_propertyGrid);
                }
            }

            // determine the properties for the newly selected element
            object selectedElement = _elementRepo.PrimarySelectedElement;
            IUiProperties selectedUiProperties = null;
            if (selectedElement != null)
            {
                // The branches are tried in order and the first match wins: for example, a Sensor
                // that has properties registered in the repository gets those, and no sensor
                // listener is attached.
                if (selectedElement == _graphingSystem.GlobalGraphOptions)
                {
                    selectedUiProperties = _graphingSystem.GlobalGraphProperties as IUiProperties;
                }
                else if (_elementRepo.DoUiPropertiesExistForElement(selectedElement))
                {
                    selectedUiProperties = _elementRepo.RetrieveUiProperties(selectedElement);
                }
                else if (selectedElement is Sensor)
                {
                    // the IUiProperties for a Sensor can change after a change to the Sensor. So we listen here and then do a recall
                    _currentSensorPropertiesDisplayed = selectedElement as Sensor;
                    // If the sensor's UiProperties is not an IUiProperties, this is null and the
                    // grid is emptied below, but the listener still fires on a later
                    // "UiProperties" change.
                    selectedUiProperties = _currentSensorPropertiesDisplayed.UiProperties as IUiProperties;

                    _currentSensorPropertiesDisplayed.PropertyChanged += CurrentSensorPropertiesDisplayedPropertyChanged;
                }
            }

            // Populate the UI for the properties
            if (selectedUiProperties != null)
            {
                if (selectedUiProperties.Mode != UiPropertyMode.UserDefined)
                {
                    if (selectedUiProperties.Mode == UiPropertyMode.PropertyGrid)
                    {
                        // Cleared first so rows from the previously shown object do not remain
                        // among the new ones.
                        _propertyGrid.Clear();
                        selectedUiProperties.PopulatePropertyGrid(_propertyGrid);

                        // Removed again by the unload step at the top of the next sync.
                        selectedUiProperties.RepopulatePropertyGridRequired += RepopulatePropertyGridRequired;
                    }
                    else if (selectedUiProperties.Mode == UiPropertyMode.SelectedObject)
                    {
                        _propertyGrid.SelectedObject = selectedUiProperties;
                    }
                    else
                    {
                        // Any mode other than PropertyGrid, SelectedObject or UserDefined ends up
                        // here and throws.
                        throw new NotImplementedException();
                    }
                }
                else
                {
                    Control customView = selectedUiProperties.CustomView;
                    // Filled so the custom view takes the whole panel, as the grid it replaces
                    // does.
                    customView.Dock = DockStyle.Fill;

                    _panelPropertyView.Controls.Clear();
                    _panelPropertyView.Controls.Add(customView);
                }
            }
            else
            {
                // Reached when nothing is selected or no properties were found for the selection.
                _propertyGrid.SelectedObject = null;
            }

            // Attached only after the display is built, so a background notice can only refresh a
            // grid that already shows this object.
            AddPropertyObjectPropertyChangedByBackgroundListenerIfNeeded(selectedUiProperties);

            _currentlyDisplayedPropertyObject = selectedUiProperties;
        }

        /// <summary>
        /// The sender must be the IUiProperties that raised the event. Unloading before populating
        /// again matters because a populate can attach handlers (DataSetProperties adds two), and
        /// skipping the unload would attach them twice.
        /// </summary>
        void RepopulatePropertyGridRequired(object sender, EventArgs e)
        {
            IUiProperties selectedUiProperties = sender as IUiProperties;

            selectedUiProperties.UnloadPropertyGrid(_propertyGrid);

            this._propertyGrid.Clear();
            selectedUiProperties.PopulatePropertyGrid(_propertyGrid);
        }

        /// <summary>
        /// Only a "UiProperties" change matters. The re-sync removes this subscription, and it adds
        /// it back if the sensor is still selected and the repository still has no properties for
        /// it.
        /// </summary>
        void CurrentSensorPropertiesDisplayedPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "UiProperties":
                    {
                        SyncPrimarySelectedElement();

                        break;
                    }
            }
        }

        /// <summary>
        /// Can be raised off the UI thread. BeginInvoke queues this same handler on the grid's
        /// thread, where InvokeRequired is false, so the second call refreshes the grid without the
        /// raising thread waiting.
        /// </summary>
        void PropertyObjectPropertyChangedByBackground(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_propertyGrid.InvokeRequired)
            {
                this._propertyGrid.BeginInvoke(new Action<object, System.ComponentModel.PropertyChangedEventArgs>(PropertyObjectPropertyChangedByBackground), sender, e);
                return;
            }

            _propertyGrid.Refresh();
        }

        /// <summary>
        /// The event arguments are ignored; the sync reads PrimarySelectedElement from the
        /// repository again.
        /// </summary>
        void ElementRepoPrimarySelectedElementChanged(object sender, SingleValueEventArgs<object> e)
        {
            SyncPrimarySelectedElement();
        }
    }
}
