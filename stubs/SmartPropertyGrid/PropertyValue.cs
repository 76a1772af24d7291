// Stand-in for the value object behind a VisualHint.SmartPropertyGrid Property: holds its own value
// (managed rows) or reads and writes a target object's property or field by reflection.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace VisualHint.SmartPropertyGrid
{
    public class PropertyValue
    {
        readonly object _target;
        readonly PropertyInfo _property;
        readonly FieldInfo _field;
        object _value;

        internal PropertyValue(Type valueType, object value)
        {
            ValueType = valueType;
            _value = value;
        }

        internal PropertyValue(object target, PropertyInfo property)
        {
            _target = target;
            _property = property;
            ValueType = property.PropertyType;
        }

        internal PropertyValue(object target, FieldInfo field)
        {
            _target = target;
            _field = field;
            ValueType = field.FieldType;
        }

        internal Type ValueType { get; private set; }

        /// <summary>
        /// False for a property without a public setter and for a read-only or constant field.
        /// </summary>
        internal bool CanWrite
        {
            get
            {
                if (_property != null)
                {
                    return _property.GetSetMethod() != null;
                }
                if (_field != null)
                {
                    return !_field.IsInitOnly && !_field.IsLiteral;
                }
                return true;
            }
        }

        /// <summary>
        /// Set by the grid that shows this value, so a change from code reaches the screen.
        /// </summary>
        internal Action<PropertyValue> Changed { get; set; }

        public object GetValue()
        {
            if (_property != null)
            {
                return _property.GetValue(_target, null);
            }
            if (_field != null)
            {
                return _field.GetValue(_target);
            }
            return _value;
        }

        /// <summary>
        /// Stores the value and updates the shown text; does not raise the grid's PropertyChanged.
        /// </summary>
        public void SetValue(object value)
        {
            Write(value);
            if (Changed != null)
            {
                Changed(this);
            }
        }

        internal void Write(object value)
        {
            if (_property != null)
            {
                _property.SetValue(_target, value, null);
            }
            else if (_field != null)
            {
                _field.SetValue(_target, value);
            }
            else
            {
                _value = value;
            }
        }

        /// <summary>
        /// The value as the grid shows it, made by the value's own TypeConverter.
        /// </summary>
        internal string GetText()
        {
            object value;
            try
            {
                value = GetValue();
            }
            catch (Exception)
            {
                return string.Empty;
            }
            if (value == null)
            {
                return string.Empty;
            }
            return TypeDescriptor.GetConverter(value).ConvertToString(null, CultureInfo.CurrentCulture, value);
        }

        /// <summary>
        /// Converts typed text to ValueType; throws when the text does not convert.
        /// </summary>
        internal object Parse(string text)
        {
            return TypeDescriptor.GetConverter(ValueType).ConvertFromString(null, CultureInfo.CurrentCulture, text);
        }
    }
}
