using System.Reflection;

namespace TorteDex.SensorExplorer.Model
{
    /// <summary>
    /// One component of a data stream's values, named by a property path ("Yaw", "X", "Lla.X").
    /// </summary>
    public class DataStreamProperty
    {
        public DataStreamProperty(DataStream dataStream, string propertyName)
        {
            DataStream = dataStream;
            PropertyName = propertyName;
        }

        public DataStream DataStream { get; private set; }

        public string PropertyName { get; private set; }

        /// <summary>
        /// Reads the component from a value of the stream.
        /// </summary>
        public object GetValue(object value)
        {
            foreach (var name in PropertyName.Split('.'))
            {
                var member = value.GetType().GetMember(name, BindingFlags.Public | BindingFlags.Instance)[0];
                var property = member as PropertyInfo;
                value = property != null ? property.GetValue(value) : ((FieldInfo)member).GetValue(value);
            }
            return value;
        }
    }
}
