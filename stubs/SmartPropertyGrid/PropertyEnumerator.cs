// Stand-in for VisualHint.SmartPropertyGrid's PropertyEnumerator: the handle of one grid row, returned by
// the PropertyGrid's Append methods and used as the parent of further rows.
namespace VisualHint.SmartPropertyGrid
{
    public class PropertyEnumerator
    {
        internal PropertyEnumerator(Property property)
        {
            Property = property;
        }

        public Property Property { get; private set; }
    }
}
