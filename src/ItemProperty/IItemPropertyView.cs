namespace TorteDex.SensorExplorer.Views.ItemProperty
{
    /// <summary>
    /// The Properties page: it shows the properties of the repository's primary selection.
    /// </summary>
    public interface IItemPropertyView
    {
    }
}
