/*
 * Shows a GeCamera in the shared grid as a "General" category with a single Name row.
 * PopulatePropertyGrid subscribes to the grid's and the camera's change events, and
 * UnloadPropertyGrid removes both, so each populate is expected to be followed by one unload
 * before the next populate.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.Gis.GoogleEarth;
using TorteDex.SensorExplorer.Model.Mapping;
using TorteDex.SensorExplorer.Model.Ui.Properties;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace TorteDex.SensorExplorer.Views.ItemProperty.UiProperties
{
    public class GeCameraProperties : IUiProperties
    {
        /// <summary>
        /// Supplied through the constructor and held for the lifetime of this object.
        /// </summary>
        readonly IMapSystem _mapSystem;

        public GeCamera GeCamera { get; private set; }

        public GeCameraProperties(GeCamera camera, IMapSystem mapSystem)
        {
            _mapSystem = mapSystem;

            GeCamera = camera;
        }

        #region IUiProperties

        public UiPropertyMode Mode
        {
            get { return UiPropertyMode.PropertyGrid; }
        }

        public Control CustomView
        {
            get { throw new NotImplementedException(); }
        }

        public event EventHandler RepopulatePropertyGridRequired;

        /// <summary>
        /// The grid and the Name row from the most recent populate.
        /// </summary>
        PropertyGrid _propertyGrid;
        PropertyEnumerator _propNameEnum;

        public void PopulatePropertyGrid(PropertyGrid propertyGrid)
        {
            this._propertyGrid = propertyGrid;
            this._propertyGrid.PropertyChanged += PropertyGridPropertyChanged;
            
            int id = 1;

            PropertyEnumerator rootGeneral = propertyGrid.AppendRootCategory(id++, "General");
            // No ReadOnlyAttribute is given, so this row can be edited; it holds the name as it
            // was when the grid was populated.
            this._propNameEnum = propertyGrid.AppendManagedProperty(rootGeneral, id++, "Name", typeof(string), GeCamera.Name, "The Camera's name.");

            // The camera's changes are followed while the grid shows it; the unload stops them.
            GeCamera.PropertyChanged += GeCameraPropertyChanged;
        }

        public void UnloadPropertyGrid(PropertyGrid propertyGrid)
        {
            // Removes exactly the two handlers added in PopulatePropertyGrid; calling it without a
            // prior populate has no effect.
            propertyGrid.PropertyChanged -= PropertyGridPropertyChanged;
            GeCamera.PropertyChanged -= GeCameraPropertyChanged;
        }

        public void ResyncProperties()
        {
            throw new NotImplementedException();
        }

        #endregion

        void PropertyGridPropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {


        }

        void GeCameraPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {


        }
    }
}
