/*
 * Tests sensor commands on simulated sensors: a tare sent through the project view's handler, the
 * tool strip's pause button, and a configuration saved from one sensor and loaded into another.
 * Values arrive over time, so the tests subscribe to stream events and wait on counts or
 * conditions before asserting. Each test closes the workspace at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorteDex.Devices;
using TorteDex.Maths.Kinematics;
using TorteDex.SensorExplorer.Model;
using Xunit;

namespace TorteDex.SensorExplorer.Tests
{
    public class SensorCommandTests
    {
        [Fact]
        public void TareFromTheSensorMenuPathZeroesTheAttitude()
        {
            var program = TestPrograms.Start();
            try
            {
                var sensor = TestPrograms.Connect(program, "Simulated VN-100");
                TestPrograms.WaitFor(() => sensor.DataStreams.Any(ds => ds.Name == "YawPitchRoll"));
                var received = new System.Collections.Generic.List<YawPitchRoll>();
                // Only the last value of each appended batch is kept.
                sensor.DataStreams.Single(ds => ds.Name == "YawPitchRoll").TimedDataAppended += (s, e) => received.Add((YawPitchRoll)e.YValues.Last());
                // Waits until the roll has moved beyond 5 from zero, so a near-zero reading after
                // the tare cannot just be the starting value.
                TestPrograms.WaitFor(() => received.Count > 0 && Math.Abs(received.Last().Roll) > 5);

                // The sensor menu's Commands item raises this with the command's handler.
                var tare = program.SensorSystem.GetCommonCommandsForDevice(sensor)["Tare"];
                // Invoke calls the project view's handler by name, with a null sender and the
                // sensor and the command as the event's two values.
                TestPrograms.Invoke(program.ProjectView, "NodeRequestPerformSensorCommand", null, new DoubleValueEventArgs<Sensor, object>(sensor, tare));
                // Clearing after sending leaves only values received from then on.
                received.Clear();
                TestPrograms.WaitFor(() => received.Count >= 5);

                // The sensor keeps turning: the first values after the tare read about zero.
                Assert.Contains(received, ypr => Math.Abs(ypr.Yaw) < 3 && Math.Abs(ypr.Pitch) < 3 && Math.Abs(ypr.Roll) < 3);
                // The last log row's message must report the tare.
                Assert.Contains("Tare sent to", TestPrograms.Find<ListView>(program.LogView).Items.Cast<ListViewItem>().Last().SubItems[3].Text);
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void TheClockButtonPausesAndResumesLiveData()
        {
            var program = TestPrograms.Start();
            try
            {
                var sensor = TestPrograms.Connect(program, "Simulated VN-100");
                TestPrograms.WaitFor(() => sensor.DataStreams.Any(ds => ds.Name == "Magnetic"));
                var values = 0;
                sensor.DataStreams.Single(ds => ds.Name == "Magnetic").TimedDataAppended += (s, e) => values++;
                // The button is found by its tooltip, which switches between Pause Live Data and
                // Resume Live Data.
                var clock = program.ToolStrip.ToolStripControl.Items.OfType<ToolStripMenuItem>().Single(i => i.ToolTipText == "Pause Live Data");

                clock.PerformClick();
                Assert.True(program.DataSystem.IsLiveDataPaused);
                Assert.Equal("Resume Live Data", clock.ToolTipText);
                // The counter is reset after pausing and 400 ms are waited through; a count of
                // zero then shows that no value was appended during the pause.
                values = 0;
                var until = DateTime.Now.AddMilliseconds(400);
                TestPrograms.WaitFor(() => DateTime.Now > until);
                Assert.Equal(0, values);

                clock.PerformClick();
                Assert.False(program.DataSystem.IsLiveDataPaused);
                // After resuming, more than two values must arrive for the wait to end.
                TestPrograms.WaitFor(() => values > 2);
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void AConfigurationSavedFromOneSensorAndLoadedIntoAnotherMakesTheirRegistersEqual()
        {
            var program = TestPrograms.Start();
            try
            {
                var first = TestPrograms.Connect(program, "Simulated VN-100");
                var second = TestPrograms.Connect(program, "Simulated VN-200");
                var firstDevice = (VnDevice)first.LowLevelAccess;
                var secondDevice = (VnDevice)second.LowLevelAccess;
                // A distinct value in register 0 of the first sensor goes into the saved file.
                firstDevice.WriteRegister(0, "Saved");
                var file = Path.GetTempFileName();

                program.SensorSystem.SaveConfiguration(first, file);
                program.SensorSystem.LoadConfiguration(second, file);
                // Every register in ConfigurationRegisters must read the same on both sensors
                // after the load.
                foreach (var id in VnDevice.ConfigurationRegisters)
                {
                    Assert.Equal(firstDevice.ReadRegister(id), secondDevice.ReadRegister(id));
                }

                // A line that is not a register makes the file fail to load.
                File.AppendAllText(file, "not a register\r\n");
                firstDevice.WriteRegister(0, "Kept");
                // The load must throw FormatException and leave register 0 at Kept, not at the
                // Saved value the file holds.
                Assert.Throws<FormatException>(() => program.SensorSystem.LoadConfiguration(first, file));
                Assert.Equal(new[] { "Kept" }, firstDevice.ReadRegister(0));
            }
            finally
            {
                program.Workspace.Close();
            }
        }
    }
}
