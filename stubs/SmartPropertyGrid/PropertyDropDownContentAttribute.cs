// Stand-in for VisualHint.SmartPropertyGrid's PropertyDropDownContentAttribute: names the editor a row
// would drop down. The stand-in grid keeps it but edits every value as text.
using System;

namespace VisualHint.SmartPropertyGrid
{
    [AttributeUsage(AttributeTargets.All)]
    public class PropertyDropDownContentAttribute : Attribute
    {
        public PropertyDropDownContentAttribute(Type contentType)
        {
            ContentType = contentType;
        }

        public Type ContentType { get; private set; }
    }
}
