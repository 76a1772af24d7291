using TorteDex.Maths.LinearAlgebra;

namespace TorteDex.Maths.Navigation
{
    /// <summary>
    /// A position on the earth: latitude and longitude in degrees, altitude in metres.
    /// </summary>
    public class Location
    {
        private Location(Vector3 lla)
        {
            Lla = lla;
        }

        public Vector3 Lla { get; private set; }

        public static Location CreateFromLla(double latitude, double longitude, double altitude)
        {
            return new Location(new Vector3(latitude, longitude, altitude));
        }

        public override string ToString()
        {
            return Lla.ToString();
        }
    }
}
