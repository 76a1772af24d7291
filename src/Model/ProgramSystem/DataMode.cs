namespace TorteDex.SensorExplorer.Model.ProgramSystem
{
    /// <summary>
    /// Where the values the views show come from.
    /// </summary>
    public enum DataMode
    {
        Live,
        Playback
    }

    public enum PlaybackState
    {
        Stop,
        Play
    }
}
