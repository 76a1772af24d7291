namespace TorteDex.SensorExplorer.Views.Data.Logging
{
    /// <summary>
    /// A sensor in the data logger view's list. Nothing shows that view, so the item carries
    /// nothing.
    /// </summary>
    public class DataLoggerViewSensorItem
    {
    }
}
