namespace TorteDex.SensorExplorer.Model.Data
{
    /// <summary>
    /// What the data system knows of a stream beyond the stream itself. No stream of the
    /// program has any yet.
    /// </summary>
    public class DataStreamExtraInformation
    {
    }
}
