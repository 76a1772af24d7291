/*
 * Shows a data set in the shared grid as a "General" category with four read-only rows. The Name
 * row is given the name as a value, not bound to the data set, so PopulatePropertyGrid also
 * subscribes to the data set's changes and writes renames into that row. A Name change reported by
 * the grid is applied only if the data system accepts the rename; otherwise a message box is shown
 * and the data set keeps its name. UnloadPropertyGrid removes both handlers that the populate
 * attaches.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.Ui.Properties;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace TorteDex.SensorExplorer.Views.ItemProperty.UiProperties
{
    public class DataSetProperties : IUiProperties
    {
        readonly IDataSystem _dataSystem;

        public IDataSet DataSet { get; private set; }

        public DataSetProperties(IDataSet dataSet, IDataSystem dataSystem)
        {
            _dataSystem = dataSystem;

            DataSet = dataSet;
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
        /// The grid from the most recent populate, and the handle to its Name row, which
        /// DataSetPropertyChanged writes into.
        /// </summary>
        PropertyGrid _propertyGrid;
        PropertyEnumerator _propNameEnum;

        public void PopulatePropertyGrid(PropertyGrid propertyGrid)
        {
            this._propertyGrid = propertyGrid;
            this._propertyGrid.PropertyChanged += PropertyGridPropertyChanged;

            int id = 1;

            // The category takes id 1; Name, Record Count, Start Time and Duration take ids 2 to 5.
            PropertyEnumerator rootGeneral = propertyGrid.AppendRootCategory(id++, "General");
            // The row's value is a copy of the name passed here, so it does not follow the data
            // set unless DataSetPropertyChanged updates it.
            this._propNameEnum = propertyGrid.AppendManagedProperty(rootGeneral, id++, "Name", typeof(string), DataSet.Name, "The DataSet's name.", 
                new ReadOnlyAttribute(true), new DefaultValueAttribute(DataSet.Name));
            // Record Count and Start Time are bound to the data set's properties by name, so no
            // handler is needed for them.
            propertyGrid.AppendProperty(rootGeneral, id++, "Record Count", DataSet, "RecordCount", "The number of records contained in the DataSet.", new ReadOnlyAttribute(true));
            propertyGrid.AppendProperty(rootGeneral, id++, "Start Time", DataSet, "StartTime", "The start time of the DataSet.", new ReadOnlyAttribute(true));
            // Formatted as days.hours:minutes:seconds.milliseconds; for example, a duration of 1
            // day, 2 h, 3 min and 4.5 s shows as "1.02:03:04.500".
            propertyGrid.AppendManagedProperty(rootGeneral, id++, "Duration", typeof(string), DataSet.Duration.ToString(@"d\.hh\:mm\:ss\.fff"), "The total time duration the DataSet was recorded.", 
                new ReadOnlyAttribute(true), new DefaultValueAttribute(DataSet.Duration));

            // Renames reach the grid while it shows this data set; the unload stops them.
            DataSet.PropertyChanged += DataSetPropertyChanged;
        }

        public void UnloadPropertyGrid(PropertyGrid propertyGrid)
        {
            // Detaches from the grid passed in, which is the one given to PopulatePropertyGrid
            // when the view pairs the calls.
            propertyGrid.PropertyChanged -= PropertyGridPropertyChanged;
            DataSet.PropertyChanged -= DataSetPropertyChanged;
        }

        public void ResyncProperties()
        {
            throw new NotImplementedException();
        }

        #endregion

        void PropertyGridPropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            // The event arguments are taken to be PropertyEventArgs, which give access to the row
            // that changed.
            Property property = ((PropertyEventArgs)e).PropertyEnum.Property;

            switch (property.Name)
            {
                case "Name":
                    {
                        string value = property.Value.GetValue() as string;

                        // The data system decides whether the new name is allowed for this data
                        // set.
                        if (_dataSystem.IsDataSetRenameValid(DataSet, value))
                        {
                            DataSet.Name = value;
                        }
                        else
                        {
                            KryptonMessageBox.Show("The provided value is invalid.");
                        }

                        break;
                    }
            }

        }

        void DataSetPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Name":
                    {
                        // The grid has been populated, since this handler is attached there.
                        this._propNameEnum.Property.Value.SetValue(DataSet.Name);
                        break;
                    }
            }
        }
    }
}
