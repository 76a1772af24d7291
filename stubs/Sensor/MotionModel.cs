// Stand-in for the sensor hardware (the physics behind a VN-100 / VN-200 / VN-300): a simple motion model and
// the measurements a sensor would make of it. Own design; SimulatedSensor.cs describes the protocol side.
//
// Motion (t in seconds since the sensor was created plus a per-sensor offset of 0-600 s drawn from the
// serial number, so that several simulators do not move alike; the path below uses t without the offset):
//   yaw   = 30 deg + 6 deg/s * t                 (one full turn per minute)
//   pitch = 45 deg * sin(2 pi t / 19 s)
//   roll  = 160 deg * sin(2 pi t / 31 s)
//   so within 30-60 s the earth field, seen from the body, sweeps most of the sphere (after 60 s no
//   direction is more than about 45 deg from a sample), enough for a hard/soft iron calibration.
//   VN-200 / VN-300 only: the sensor also drives a circle of radius 50 m at 3 m/s (starting at
//   lat 48.1374 deg, lon 11.5755 deg, alt 520 m, heading north, centre to the east) while the altitude
//   swings +-2 m with a 60 s period.
// Magnetometer: the earth field (register 21, NED, gauss) rotated into the body frame, then distorted by the
//   FIXED hard/soft iron distortion   raw = SoftIron * field + HardIron
//   with SoftIron = [1.08 0.05 -0.03; 0.05 0.94 0.02; -0.03 0.02 1.02] and HardIron = (0.12, -0.07, 0.05) gauss,
//   and finally compensated with register 23:   magnetic = C * (raw - B).
//   Writing C = inverse(SoftIron) and B = HardIron makes the output the undistorted earth field.
// Accelerometer: (motion acceleration + gravity reference of register 21, NED) in the body frame + noise.
// Gyro: body rates of the motion + noise; the uncompensated rate adds a bias of (0.010, -0.005, 0.003) rad/s.
// Temperature ~25 C and pressure ~101.3 kPa drift slowly.
using System;

namespace SensorSimulation
{
    /// <summary>
    /// One set of measurements at one time.
    /// </summary>
    internal class Measurement
    {
        public double[] YawPitchRoll;               // deg, relative to the tare attitude
        public double[] Magnetic;                   // gauss, compensated with register 23
        public double[] RawMagnetic;                // gauss, distorted, not compensated
        public double[] Acceleration;               // m/s^2
        public double[] AngularRate;                // rad/s
        public double[] UncompensatedAngularRate;   // rad/s, with gyro bias
        public double Temperature;                  // C
        public double Pressure;                     // kPa
        public double GpsTime;                      // s into the GPS week
        public int GpsWeek;
        public int Satellites;
        public double[] Position;                   // INS: lat deg, lon deg, alt m
        public double[] Velocity;                   // INS: NED m/s
        public double[] GpsPosition;                // GPS receiver: lat deg, lon deg, alt m
        public double[] GpsVelocity;                // GPS receiver: NED m/s
        public double[] Baseline;                   // VN-300 GPS compass baseline, body frame, m
    }

    /// <summary>
    /// The motion of the simulated sensor and the measurements it makes of it (see the file header).
    /// </summary>
    internal class MotionModel
    {
        public static readonly double[] Identity = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };

        private static readonly double[] SoftIron = { 1.08, 0.05, -0.03, 0.05, 0.94, 0.02, -0.03, 0.02, 1.02 };
        private static readonly double[] HardIron = { 0.12, -0.07, 0.05 };
        private static readonly double[] GyroBias = { 0.010, -0.005, 0.003 };
        private static readonly double[] TrueBaseline = { 1.000, 0.000, 0.000 };

        private const double Deg = Math.PI / 180.0;
        private const double EarthRadius = 6378137.0;
        private const double StartLatitude = 48.1374;
        private const double StartLongitude = 11.5755;
        private const double StartAltitude = 520.0;
        private const double PathRadius = 50.0;
        private const double PathSpeed = 3.0;

        private readonly bool _moving;
        private readonly Random _random;
        private readonly double _offset;
        private readonly int _startWeek;
        private readonly double _startTimeOfWeek;

        public MotionModel(bool moving, int seed)
        {
            _moving = moving;
            _random = new Random(seed);
            _offset = _random.NextDouble() * 600.0;

            // GPS time: seconds since 1980-01-06 (plus the 18 leap seconds GPS is ahead of UTC).
            double gpsSeconds = (DateTime.UtcNow - new DateTime(1980, 1, 6, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds + 18;
            _startWeek = (int)(gpsSeconds / 604800);
            _startTimeOfWeek = gpsSeconds - _startWeek * 604800.0;
        }

        /// <summary>
        /// The true body-to-NED direction cosine matrix (row-major) at time t.
        /// </summary>
        public double[] Attitude(double t)
        {
            double yaw, pitch, roll, yawRate, pitchRate, rollRate;
            Angles(t, out yaw, out pitch, out roll, out yawRate, out pitchRate, out rollRate);
            return Dcm(yaw, pitch, roll);
        }

        /// <summary>
        /// The measurements at time t.
        /// </summary>
        /// <param name="t">Seconds since start.</param>
        /// <param name="magneticReference">Earth field, NED, gauss.</param>
        /// <param name="gravityReference">Accelerometer reading at rest and level, NED, m/s^2.</param>
        /// <param name="compensation">Register 23: C00..C22, B0..B2.</param>
        /// <param name="tare">Body-to-NED matrix that reads as zero attitude.</param>
        public Measurement Measure(double t, double[] magneticReference, double[] gravityReference, double[] compensation, double[] tare)
        {
            double yaw, pitch, roll, yawRate, pitchRate, rollRate;
            Angles(t, out yaw, out pitch, out roll, out yawRate, out pitchRate, out rollRate);
            double[] c = Dcm(yaw, pitch, roll);

            var m = new Measurement();

            // Attitude relative to the tare attitude.
            double[] rel = MultiplyTransposed(tare, c);
            m.YawPitchRoll = new[]
            {
                Math.Atan2(rel[3], rel[0]) / Deg + Noise(0.01),
                -Math.Asin(Math.Max(-1, Math.Min(1, rel[6]))) / Deg + Noise(0.01),
                Math.Atan2(rel[7], rel[8]) / Deg + Noise(0.01)
            };

            // Body rates from the Euler angle rates (yaw-pitch-roll sequence).
            double sr = Math.Sin(roll), cr = Math.Cos(roll), sp = Math.Sin(pitch), cp = Math.Cos(pitch);
            double[] rate =
            {
                rollRate - yawRate * sp,
                pitchRate * cr + yawRate * sr * cp,
                -pitchRate * sr + yawRate * cr * cp
            };
            m.AngularRate = new double[3];
            m.UncompensatedAngularRate = new double[3];
            for (int i = 0; i < 3; i++)
            {
                m.AngularRate[i] = rate[i] + Noise(0.002);
                m.UncompensatedAngularRate[i] = rate[i] + GyroBias[i] + Noise(0.002);
            }

            // Magnetic field: earth field in the body frame, distorted, then compensated.
            double[] field = TransposeTimes(c, magneticReference);
            double[] raw = Times(SoftIron, field);
            m.RawMagnetic = new double[3];
            for (int i = 0; i < 3; i++)
            {
                m.RawMagnetic[i] = raw[i] + HardIron[i] + Noise(0.001);
            }
            double[] offsetRemoved = new double[3];
            for (int i = 0; i < 3; i++)
            {
                offsetRemoved[i] = m.RawMagnetic[i] - compensation[9 + i];
            }
            m.Magnetic = Times(compensation, offsetRemoved);

            // Path (VN-200 / VN-300): north/east/down position, velocity and acceleration.
            double north = 0, east = 0, up = 0;
            double[] velocity = new double[3];
            double[] acceleration = new double[3];
            if (_moving)
            {
                double a = PathSpeed * t / PathRadius;
                double w = 2 * Math.PI / 60.0;
                north = PathRadius * Math.Sin(a);
                east = PathRadius * (1 - Math.Cos(a));
                up = 2.0 * Math.Sin(w * t);
                velocity[0] = PathSpeed * Math.Cos(a);
                velocity[1] = PathSpeed * Math.Sin(a);
                velocity[2] = -2.0 * w * Math.Cos(w * t);
                double centripetal = PathSpeed * PathSpeed / PathRadius;
                acceleration[0] = -centripetal * Math.Sin(a);
                acceleration[1] = centripetal * Math.Cos(a);
                acceleration[2] = 2.0 * w * w * Math.Sin(w * t);
            }

            double[] specificForce = new double[3];
            for (int i = 0; i < 3; i++)
            {
                specificForce[i] = acceleration[i] + gravityReference[i];
            }
            m.Acceleration = TransposeTimes(c, specificForce);
            for (int i = 0; i < 3; i++)
            {
                m.Acceleration[i] += Noise(0.02);
            }

            m.Temperature = 25.0 + 0.6 * Math.Sin(2 * Math.PI * t / 300.0) + Noise(0.02);
            m.Pressure = 101.3 + 0.05 * Math.Sin(2 * Math.PI * t / 420.0) + Noise(0.002);

            double timeOfWeek = _startTimeOfWeek + t;
            m.GpsWeek = _startWeek + (int)(timeOfWeek / 604800);
            m.GpsTime = timeOfWeek % 604800;
            m.Satellites = 9 + (int)Math.Round(Math.Sin(t / 47.0));

            double lat = StartLatitude + north / EarthRadius / Deg;
            double lon = StartLongitude + east / (EarthRadius * Math.Cos(StartLatitude * Deg)) / Deg;
            double alt = StartAltitude + up;
            m.Position = new[] { lat + Noise(0.05) / EarthRadius / Deg, lon + Noise(0.05) / EarthRadius / Deg, alt + Noise(0.05) };
            m.Velocity = new[] { velocity[0] + Noise(0.01), velocity[1] + Noise(0.01), velocity[2] + Noise(0.01) };
            m.GpsPosition = new[] { lat + Noise(1.5) / EarthRadius / Deg, lon + Noise(1.5) / EarthRadius / Deg, alt + Noise(2.5) };
            m.GpsVelocity = new[] { velocity[0] + Noise(0.1), velocity[1] + Noise(0.1), velocity[2] + Noise(0.1) };
            m.Baseline = new[] { TrueBaseline[0] + Noise(0.001), TrueBaseline[1] + Noise(0.001), TrueBaseline[2] + Noise(0.001) };
            return m;
        }

        private void Angles(double t, out double yaw, out double pitch, out double roll, out double yawRate, out double pitchRate, out double rollRate)
        {
            double wp = 2 * Math.PI / 19.0;
            double wr = 2 * Math.PI / 31.0;
            t += _offset;
            yaw = (30.0 + 6.0 * t) * Deg;
            pitch = 45.0 * Deg * Math.Sin(wp * t);
            roll = 160.0 * Deg * Math.Sin(wr * t);
            yawRate = 6.0 * Deg;
            pitchRate = 45.0 * Deg * wp * Math.Cos(wp * t);
            rollRate = 160.0 * Deg * wr * Math.Cos(wr * t);
        }

        private static double[] Dcm(double yaw, double pitch, double roll)
        {
            double sy = Math.Sin(yaw), cy = Math.Cos(yaw);
            double sp = Math.Sin(pitch), cp = Math.Cos(pitch);
            double sr = Math.Sin(roll), cr = Math.Cos(roll);
            return new[]
            {
                cy * cp, cy * sp * sr - sy * cr, cy * sp * cr + sy * sr,
                sy * cp, sy * sp * sr + cy * cr, sy * sp * cr - cy * sr,
                -sp, cp * sr, cp * cr
            };
        }

        /// <summary>a * v for a row-major 3x3 matrix (only the first 9 entries of a are used).</summary>
        private static double[] Times(double[] a, double[] v)
        {
            return new[]
            {
                a[0] * v[0] + a[1] * v[1] + a[2] * v[2],
                a[3] * v[0] + a[4] * v[1] + a[5] * v[2],
                a[6] * v[0] + a[7] * v[1] + a[8] * v[2]
            };
        }

        /// <summary>transpose(a) * v.</summary>
        private static double[] TransposeTimes(double[] a, double[] v)
        {
            return new[]
            {
                a[0] * v[0] + a[3] * v[1] + a[6] * v[2],
                a[1] * v[0] + a[4] * v[1] + a[7] * v[2],
                a[2] * v[0] + a[5] * v[1] + a[8] * v[2]
            };
        }

        /// <summary>transpose(a) * b.</summary>
        private static double[] MultiplyTransposed(double[] a, double[] b)
        {
            var r = new double[9];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    r[i * 3 + j] = a[i] * b[j] + a[3 + i] * b[3 + j] + a[6 + i] * b[6 + j];
                }
            }
            return r;
        }

        /// <summary>Gaussian noise with the given standard deviation.</summary>
        private double Noise(double sigma)
        {
            double u1 = 1.0 - _random.NextDouble();
            double u2 = _random.NextDouble();
            return sigma * Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Cos(2 * Math.PI * u2);
        }
    }
}
