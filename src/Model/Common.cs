namespace TorteDex.SensorExplorer.Model
{
    /// <summary>
    /// The type ids of the element lists of the element repository.
    /// </summary>
    public static class Common
    {
        public const string SensorTypeId = "Sensor";

        public const string DataSetTypeId = "DataSet";
    }
}
