/*
 * Holds an attitude as three angles in degrees and turns body-frame vectors into north-east-down
 * with them. Instances come only from CreateFromDegs, which stores the angles as given, with no
 * wrapping or range check.
 */
using System;
using TorteDex.Maths.LinearAlgebra;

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

        /// <summary>
        /// Turns a vector from the body frame into the north-east-down frame.
        /// </summary>
        public Vector3 RotateBodyToNed(Vector3 v)
        {
            double cy = Math.Cos(MConv.DegsToRads(Yaw)), sy = Math.Sin(MConv.DegsToRads(Yaw));
            double cp = Math.Cos(MConv.DegsToRads(Pitch)), sp = Math.Sin(MConv.DegsToRads(Pitch));
            double cr = Math.Cos(MConv.DegsToRads(Roll)), sr = Math.Sin(MConv.DegsToRads(Roll));
            // These are the rows of the yaw-pitch-roll matrix: roll about x first, then pitch
            // about y, then yaw about z. With yaw 90, pitch 0 and roll 0, (1, 0, 0) becomes about
            // (0, 1, 0), so north turns into east.
            return new Vector3(
                cp * cy * v.X + (sr * sp * cy - cr * sy) * v.Y + (cr * sp * cy + sr * sy) * v.Z,
                cp * sy * v.X + (sr * sp * sy + cr * cy) * v.Y + (cr * sp * sy - sr * cy) * v.Z,
                -sp * v.X + sr * cp * v.Y + cr * cp * v.Z);
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}", Yaw, Pitch, Roll);
        }
    }
}
