using System.ComponentModel;

namespace TorteDex.Gis.GoogleEarth
{
    /// <summary>
    /// A camera of an earth view.
    /// </summary>
    public class GeCamera : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; private set; }
    }
}
