using System.ComponentModel;
using TorteDex.Maths.Kinematics;
using TorteDex.Maths.Navigation;

namespace TorteDex.Gis
{
    /// <summary>
    /// A camera of a map. Raises "Name".
    /// </summary>
    public interface ICamera : INotifyPropertyChanged
    {
        string Name { get; set; }
    }

    /// <summary>
    /// A map of the earth. Raises "Name" and "MainCamera".
    /// </summary>
    public interface IMap : INotifyPropertyChanged
    {
        string Name { get; set; }

        ICamera MainCamera { get; }
    }

    /// <summary>
    /// A camera that stays where it was placed.
    /// </summary>
    public class StaticCamera : ICamera
    {
        public StaticCamera(string name, YawPitchRoll attitude, Location location)
        {
            Name = name;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }
    }
}
