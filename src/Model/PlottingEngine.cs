namespace TorteDex.SensorExplorer.Model
{
    /// <summary>
    /// The engine that draws the graphs. The program has one, and no view offers a choice.
    /// </summary>
    public enum PlottingEngine
    {
        Default
    }
}
