namespace TorteDex.Maths.Kinematics
{
    /// <summary>
    /// An orientation in space.
    /// </summary>
    public class Attitude
    {
        public Attitude(YawPitchRoll yawPitchRoll)
        {
            AsYpr = yawPitchRoll;
        }

        public YawPitchRoll AsYpr { get; private set; }
    }
}
