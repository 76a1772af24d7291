// Stand-in for VisualHint.SmartPropertyGrid's event arguments and the PropertyChanged delegate of the
// stand-in PropertyGrid.
using System;

namespace VisualHint.SmartPropertyGrid
{
    public class PropertyEventArgs : EventArgs
    {
        public PropertyEventArgs(PropertyEnumerator propertyEnum)
        {
            PropertyEnum = propertyEnum;
        }

        /// <summary>
        /// The row the event is about.
        /// </summary>
        public PropertyEnumerator PropertyEnum { get; private set; }
    }

    /// <summary>
    /// Raised after the user changed a row's value and the new value was stored.
    /// </summary>
    public class PropertyChangedEventArgs : PropertyEventArgs
    {
        public PropertyChangedEventArgs(PropertyEnumerator propertyEnum)
            : base(propertyEnum)
        {
        }
    }

    public delegate void PropertyChangedHandler(object sender, PropertyChangedEventArgs e);
}
