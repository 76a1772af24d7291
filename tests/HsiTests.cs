/*
 * Tests the hard and soft iron fit of magnetic samples, both directly and through the sensor menu.
 * Samples are points on a sphere, or on a level circle, of 0.48 gauss, pushed through a fixed
 * matrix and offset. A fit passes when its offset equals that offset and its matrix times the
 * distortion matrix is a scaled identity. The menu tests connect a simulated sensor and pause live
 * data. They then run the calibration with the collection dialog fed and ended at once, and read
 * the log and register 23.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using TorteDex.Devices;
using TorteDex.Maths;
using TorteDex.Maths.LinearAlgebra;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Views.Device;
using TorteDex.SensorExplorer.Views.Projects;
using Xunit;

namespace TorteDex.SensorExplorer.Tests
{
    public class HsiTests
    {
        // The simulated sensor's distortion: raw = SoftIron * field + HardIron.
        private static readonly double[,] SoftIron = { { 1.08, 0.05, -0.03 }, { 0.05, 0.94, 0.02 }, { -0.03, 0.02, 1.02 } };
        private static readonly Vector3 HardIron = new Vector3(0.12, -0.07, 0.05);

        [Fact]
        public void Fit2dRecoversTheEllipseOfALevelTurn()
        {
            // Distorted(100, true) gives 100 points evenly spaced around the circle with z = 0, so
            // only x and y carry information for the fit.
            var fit = HardSoftIron.Fit2d(Distorted(100, true));

            // A 2D fit gives no z offset, so the simulated z offset is passed in and the check
            // covers only the upper-left 2 by 2 block.
            AssertUndoesTheDistortion(fit.SoftIron, new Vector3(fit.HardIron.X, fit.HardIron.Y, HardIron.Z), 2);
            // The third row must stay (0, 0, 1) and the z offset must be zero: the fit leaves z
            // untouched.
            Assert.Equal(new[] { 0.0, 0, 1, 0 }, new[] { fit.SoftIron[2, 0], fit.SoftIron[2, 1], fit.SoftIron[2, 2], fit.HardIron.Z });
        }

        [Fact]
        public void FlatSamplesGiveNo3dFit()
        {
            // Level samples lie in one plane, so a 3D fit must refuse them with an
            // ArgumentException whose message mentions too little spread.
            Assert.Contains("spread too little", Assert.Throws<ArgumentException>(() => HardSoftIron.Fit3d(Distorted(100, true))).Message);
        }

        [Fact]
        public void A3dCalibrationFromTheSensorMenuIsLoggedAndWrittenToTheSensor()
        {
            var program = TestPrograms.Start();
            try
            {
                var sensor = TestPrograms.Connect(program, "Simulated VN-100");
                var device = (VnDevice)sensor.LowLevelAccess;
                TestPrograms.WaitFor(() => sensor.DataStreams.Any(ds => ds.Name == "Magnetic"));
                // With live data paused, the simulator appends no magnetic values (see the clock
                // button test), so the collection sees only the samples appended in Calibrate.
                program.DataSystem.IsLiveDataPaused = true;

                // The sensor compensates already: its output is C0 * (raw - B0).
                device.WriteRegister(23, "1.1", "0", "0", "0", "0.9", "0", "0", "0", "1", "0.01", "0.02", "-0.03");
                // These are the values the compensating sensor would output for the distorted
                // points; the logged offset below is still the raw (0.12, -0.07, 0.05), so the
                // result must come out in raw terms.
                var output = Distorted(200, false).Select(v => new Vector3(1.1 * (v.X - 0.01), 0.9 * (v.Y - 0.02), v.Z + 0.03));
                Calibrate(program, sensor, output);
                Assert.Contains("3D calibration of " + sensor.Name + " from 200 samples: hard iron offset (0.1200, -0.0700, 0.0500)", LastLog(program));

                // Asks for the last computed parameters to be written; afterwards register 23 is
                // read back as twelve numbers.
                program.ProjectView.SignalRequestAction(RequestAction.WriteLastComputedHsiParameters, sensor);
                var register = device.ReadRegister(23).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                var c = new double[3, 3];
                for (int i = 0; i < 9; i++)
                {
                    // i / 3 and i % 3 unpack the first nine values row by row; for example, index
                    // 5 goes to row 1, column 2.
                    c[i / 3, i % 3] = register[i];
                }
                // The tolerance is looser than the default 1e-9 because the values went through
                // strings in the register.
                AssertUndoesTheDistortion(c, new Vector3(register[9], register[10], register[11]), 3, 1e-5);
                Assert.Contains("Wrote hard iron offset", LastLog(program));
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void TooFewSamplesGiveAMessageAndNothingToWrite()
        {
            var program = TestPrograms.Start();
            try
            {
                var sensor = TestPrograms.Connect(program, "Simulated VN-100");
                TestPrograms.WaitFor(() => sensor.DataStreams.Any(ds => ds.Name == "Magnetic"));
                program.DataSystem.IsLiveDataPaused = true;

                // Five samples are too few for the calibration, so it logs a message and leaves no
                // result to write.
                Calibrate(program, sensor, Distorted(5, false));
                Assert.Contains("Too few magnetic samples (5)", LastLog(program));

                // DismissingDialogs closes each message box it meets and returns its text; exactly
                // one box is expected here.
                var texts = TestPrograms.DismissingDialogs(() => program.ProjectView.SignalRequestAction(RequestAction.WriteLastComputedHsiParameters, sensor));
                Assert.Contains("has been computed yet", Assert.Single(texts));
                // The first entry of register 23 must still read 1, so nothing was written.
                Assert.Equal("1", ((VnDevice)sensor.LowLevelAccess).ReadRegister(23)[0]);
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        /// <summary>
        /// Points of a field of 0.48 gauss in all directions (a level turn: in the x-y plane),
        /// distorted as the simulated sensor does.
        /// </summary>
        private static List<Vector3> Distorted(int count, bool level)
        {
            var samples = new List<Vector3>();
            for (int i = 0; i < count; i++)
            {
                // For a sphere, z steps evenly from near 1 to near -1; with count 200, i = 0 gives
                // z = 0.995 and i = 199 gives -0.995.
                double z = level ? 0 : 1 - 2 * (i + 0.5) / count;
                // On a sphere, each point turns 2.4 radians from the last, so the points spiral
                // around it; a level set splits 2π into count equal steps.
                double angle = level ? 2 * Math.PI * i / count : 2.4 * i;
                // Sqrt(1 - z * z) keeps the direction a unit vector, and 0.48 scales it to the
                // field strength before distortion.
                var u = new[] { Math.Sqrt(1 - z * z) * Math.Cos(angle) * 0.48, Math.Sqrt(1 - z * z) * Math.Sin(angle) * 0.48, z * 0.48 };
                // Row r of SoftIron times u, plus HardIron[r]: that is, raw = SoftIron * u +
                // HardIron, component by component.
                var raw = Enumerable.Range(0, 3).Select(r => SoftIron[r, 0] * u[0] + SoftIron[r, 1] * u[1] + SoftIron[r, 2] * u[2] + HardIron[r]).ToArray();
                samples.Add(new Vector3(raw[0], raw[1], raw[2]));
            }
            return samples;
        }

        /// <summary>
        /// The offset is the hard iron offset, and the matrix times the soft iron matrix (their
        /// first n rows and columns) is the identity scaled to keep the determinant.
        /// </summary>
        private static void AssertUndoesTheDistortion(double[,] c, Vector3 offset, int n, double tolerance = 1e-9)
        {
            Assert.Equal(HardIron.X, offset.X, tolerance);
            Assert.Equal(HardIron.Y, offset.Y, tolerance);
            Assert.Equal(HardIron.Z, offset.Z, tolerance);
            // Determinant of the upper-left n by n block of SoftIron: by cofactor expansion along
            // the first row for 3 by 3, otherwise the 2 by 2 formula.
            double det = n == 3
                ? SoftIron[0, 0] * (SoftIron[1, 1] * SoftIron[2, 2] - SoftIron[1, 2] * SoftIron[2, 1]) - SoftIron[0, 1] * (SoftIron[1, 0] * SoftIron[2, 2] - SoftIron[1, 2] * SoftIron[2, 0]) + SoftIron[0, 2] * (SoftIron[1, 0] * SoftIron[2, 1] - SoftIron[1, 1] * SoftIron[2, 0])
                : SoftIron[0, 0] * SoftIron[1, 1] - SoftIron[0, 1] * SoftIron[1, 0];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    double product = Enumerable.Range(0, n).Sum(k => c[i, k] * SoftIron[k, j]);
                    // Diagonal entries must equal det^(1/n) and the others zero; for n = 2, det =
                    // 1.08*0.94 - 0.05*0.05 = 1.0127, so each diagonal entry must be about 1.0063.
                    Assert.Equal(i == j ? Math.Pow(det, 1.0 / n) : 0, product, tolerance);
                }
            }
        }

        /// <summary>
        /// Runs the sensor menu's 3D calibration: the collection dialog gets the samples and ends
        /// at once; message boxes are closed.
        /// </summary>
        private static void Calibrate(SensorExplorerProgram program, Sensor sensor, IEnumerable<Vector3> samples)
        {
            var magnetic = sensor.DataStreams.Single(ds => ds.Name == "Magnetic");
            // Each form the action opens is passed to the callback; any form that is not the
            // collection view is closed unanswered.
            TestPrograms.Driving<Form>(() => program.ProjectView.SignalRequestAction(RequestAction.Perform3dHsiNew, sensor), form =>
            {
                var view = form as HsiCollectionView;
                if (view == null)
                {
                    form.Close();
                    return;
                }
                foreach (var sample in samples)
                {
                    // The samples go straight into the magnetic stream while the collection view
                    // is open, as if the sensor had sent them.
                    magnetic.Append(DateTime.Now, sample);
                }
                // Set only after appending, so all samples are in the stream before the collection
                // can end.
                view.CollectionTime = TimeSpan.FromMilliseconds(1);
            });
        }

        private static string LastLog(SensorExplorerProgram program)
        {
            // The fourth sub-item of the last log row holds the message text.
            return TestPrograms.Find<ListView>(program.LogView).Items.Cast<ListViewItem>().Last().SubItems[3].Text;
        }
    }
}
