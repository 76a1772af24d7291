/*
 * Keeps the program's maps in an observable collection and makes fixed cameras from an attitude, a
 * location or both. Each one-argument overload passes null for the other part to the two-argument
 * one, which names every camera "Camera".
 */
using System.Collections.ObjectModel;
using TorteDex.Gis;
using TorteDex.Maths.Kinematics;
using TorteDex.Maths.Navigation;

namespace TorteDex.SensorExplorer.Model.Mapping
{
    /// <summary>
    /// The maps of the program and their cameras.
    /// </summary>
    public interface IMapSystem
    {
        ObservableCollection<IMap> Maps { get; }

        ICamera CreateStaticCamera(YawPitchRoll attitude);

        ICamera CreateStaticCamera(Location location);

        ICamera CreateStaticCamera(YawPitchRoll attitude, Location location);
    }

    public class MapSystem : IMapSystem
    {
        /// <summary>
        /// The collection is created once and never replaced, so anything bound to Maps stays
        /// attached.
        /// </summary>
        private readonly ObservableCollection<IMap> _maps = new ObservableCollection<IMap>();

        public ObservableCollection<IMap> Maps
        {
            get { return _maps; }
        }

        public ICamera CreateStaticCamera(YawPitchRoll attitude)
        {
            return CreateStaticCamera(attitude, null);
        }

        public ICamera CreateStaticCamera(Location location)
        {
            return CreateStaticCamera(null, location);
        }

        public ICamera CreateStaticCamera(YawPitchRoll attitude, Location location)
        {
            return new StaticCamera("Camera", attitude, location);
        }
    }
}
