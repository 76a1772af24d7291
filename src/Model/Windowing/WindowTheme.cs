namespace TorteDex.SensorExplorer.Model.Windowing
{
    /// <summary>
    /// The look of the program's windows. The program has one, and no view offers a choice.
    /// </summary>
    public enum WindowTheme
    {
        Default
    }
}
