namespace TorteDex.SensorExplorer.Model.SystemModule
{
    /// <summary>
    /// An entry of the program's options. No view of the program lists options yet.
    /// </summary>
    public class ProgramOptionsItem
    {
    }
}
