/*
 * Shows the public fields of one T object, or the elements of a T array, as rows of a
 * SmartPropertyGrid and copies edits back. Each populate call registers the rows it creates in one
 * of two id maps and subscribes the grid's change handler. The handler looks the changed row's id
 * up in those maps to decide whether to write a reflected field or an array slot. Rows found in
 * neither map are left to the grid.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using System.Windows.Forms;

using TorteDex.SensorExplorer.Model.Ui.Properties;

using VisualHint.SmartPropertyGrid;

using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace TorteDex.SensorExplorer.Views.Filtering
{
    public class GenericPropertyPopulator<T> : IUiProperties
    {
        #region Fields

        /// <summary>
        /// Keyed by the property index given to the grid for each enum field, so the handler can
        /// write the edited int back through reflection. Dictionary.Add throws if the same index is
        /// registered twice, for example when two populate calls overlap their index ranges.
        /// </summary>
        readonly Dictionary<int, FieldInfo> _managedEnumFields = new Dictionary<int, FieldInfo>();
        /// <summary>
        /// Keyed by the id the grid reports for each array row, mapping it to that element's
        /// position in _array.
        /// </summary>
        readonly Dictionary<int, int> _propertyIdToArrayIndexMap = new Dictionary<int, int>();
        readonly T _genericObject;
        /// <summary>
        /// Holds the caller's array reference, so handler writes land in the caller's own array.
        /// </summary>
        T[] _array;

        #endregion

        #region IUiProperties Members

        public UiPropertyMode Mode
        {
            get { throw new NotImplementedException(); }
        }

        public Control CustomView
        {
            get { throw new NotImplementedException(); }
        }

        public event EventHandler RepopulatePropertyGridRequired;

        public void PopulatePropertyGrid(PropertyGrid propertyGrid)
        {
            throw new NotImplementedException();
        }

        public void UnloadPropertyGrid(PropertyGrid propertyGrid)
        {
            throw new NotImplementedException();
        }

        public void ResyncProperties()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Constructors

        public GenericPropertyPopulator(T genericObject)
        {
            _genericObject = genericObject;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the next free index. With 3 fields and startingPropertyIndex 10, the rows get
        /// 10, 11 and 12, and 13 is returned.
        /// </summary>
        public int PopulatePropertyGrid(PropertyGrid propertyGrid, string headingName, int startingPropertyIndex)
        {
            var fields = typeof(T).GetFields();

            var rootCategory = propertyGrid.AppendRootCategory(1, headingName);

            int index;
            for (index = 0; index < fields.Length; index++)
            {
                var field = fields[index];
                var propertyIndex = index + startingPropertyIndex;

                if(field.FieldType.IsEnum)
                {
                    // The unboxing cast to int succeeds only for enums whose underlying type is
                    // int.
                    propertyGrid.AppendManagedProperty(rootCategory, propertyIndex,
                                                       field.Name, typeof (int),
                                                       (int) field.GetValue(_genericObject), string.Empty);

                    _managedEnumFields.Add(propertyIndex, field);
                }
                else
                {    
                    // These rows get no map entry, so the change handler does not touch them.
                    propertyGrid.AppendVariable(rootCategory, propertyIndex, field.Name, 
                                                _genericObject, field.Name, null);
                }
            }

            // Each populate call adds another subscription to the same grid.
            propertyGrid.PropertyChanged += PropertyGridPropertyChanged;

            return index + startingPropertyIndex;
        }

        public void PopulatePropertyGrid(PropertyGrid propertyGrid, string headingName)
        {
            PopulatePropertyGrid(propertyGrid, headingName, 0);
        }

        public int PopulatePropertyGridWithArray(PropertyGrid propertyGrid, string headingName, 
                                                 int startingPropertyIndex, T[] array, String[] arrayFieldNames)
        {
            var rootCategory = propertyGrid.AppendRootCategory(1, headingName);

            _array = array;

            // arrayFieldNames needs at least array.Length entries, or indexing it throws.
            for (var i = 0; i < array.Length; i++)
            {
                var enumerator = propertyGrid.AppendManagedProperty(rootCategory, startingPropertyIndex,
                                                        arrayFieldNames[i], typeof(T),
                                                        _array[i], string.Empty);
                _propertyIdToArrayIndexMap.Add(enumerator.Property.Id, i);

                startingPropertyIndex++;
            }

            propertyGrid.PropertyChanged += PropertyGridPropertyChanged;

            return startingPropertyIndex;
        }

        private void PropertyGridPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var propertyId = e.PropertyEnum.Property.Id;

            // The enum map is checked first, so an id present in both maps is treated as an enum
            // field.
            if (_managedEnumFields.ContainsKey(propertyId))
            {
                var field = _managedEnumFields[propertyId];
                field.SetValue(_genericObject, e.PropertyEnum.Property.Value.GetValue());
            } 
            else if (_propertyIdToArrayIndexMap.ContainsKey(propertyId))
            {
                var arrayIndex = _propertyIdToArrayIndexMap[propertyId];
                var param = e.PropertyEnum.Property.Value.GetValue();

                // The cast throws if the grid returns a value that is not a T.
                _array[arrayIndex] = (T)param;
            }
        }

        #endregion
    }
}
