namespace TorteDex.Maths.Kinematics
{
    /// <summary>
    /// An attitude as yaw, pitch and roll in degrees.
    /// </summary>
    public class YawPitchRoll
    {
        private YawPitchRoll(double yaw, double pitch, double roll)
        {
            Yaw = yaw;
            Pitch = pitch;
            Roll = roll;
        }

        public double Yaw { get; private set; }

        public double Pitch { get; private set; }

        public double Roll { get; private set; }

        public static YawPitchRoll CreateFromDegs(double yaw, double pitch, double roll)
        {
            return new YawPitchRoll(yaw, pitch, roll);
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}", Yaw, Pitch, Roll);
        }
    }
}
