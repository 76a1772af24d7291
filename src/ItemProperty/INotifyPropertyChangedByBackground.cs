namespace TorteDex.SensorExplorer.Views.ItemProperty
{
    using System.ComponentModel;

    /// <summary>
    /// Interface specifying an event to be fired to indicate a property was changed by a background thread.
    /// </summary>
    public interface INotifyPropertyChangedByBackground
    {
        /// <summary>
        /// When a property has changed.
        /// </summary>
        event PropertyChangedEventHandler PropertyChangedByBackground;
    }
}
