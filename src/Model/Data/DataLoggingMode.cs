/*
 * The data logger's state: idle, or recording into a session.
 */
namespace TorteDex.SensorExplorer.Model.Data
{
    public enum DataLoggingMode
    {
        Stopped,
        Recording
    }
}
