// Stand-in for VisualHint.SmartPropertyGrid's Property: one row of the stand-in PropertyGrid (a category
// header or a name/value row).
namespace VisualHint.SmartPropertyGrid
{
    public class Property
    {
        internal Property(int id, string name, string comment, PropertyValue value, bool readOnly, int depth)
        {
            Id = id;
            Name = name;
            Comment = comment;
            Value = value;
            ReadOnly = readOnly;
            Depth = depth;
        }

        public int Id { get; private set; }

        /// <summary>
        /// The label shown in the name column.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The row's value; null for a category header.
        /// </summary>
        public PropertyValue Value { get; private set; }

        internal string Comment { get; private set; }

        internal bool ReadOnly { get; private set; }

        /// <summary>
        /// 0 for a root category, parent's depth + 1 below it.
        /// </summary>
        internal int Depth { get; private set; }

        internal bool IsCategory
        {
            get { return Value == null; }
        }
    }
}
