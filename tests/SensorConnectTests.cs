/*
 * Tests connecting to simulated sensors. With the device query, the sensor is named from what it
 * reports, its attitude stream joins the data system and receives values, and disconnecting from
 * the File menu removes both the sensor and the stream. Without the query, the sensor takes the
 * port's name and an unknown device type.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TorteDex.Devices;
using TorteDex.Maths.Kinematics;
using TorteDex.SensorExplorer.Model;
using Xunit;

namespace TorteDex.SensorExplorer.Tests
{
    public class SensorConnectTests
    {
        [Fact]
        public void ConnectingASimulatedVn100AddsASensorWhoseStreamsReceiveValuesAndDisconnectRemovesIt()
        {
            var program = TestPrograms.Start();
            try
            {
                var sensor = TestPrograms.Connect(program, "Simulated VN-100");

                Assert.Equal("VN-100 0100000101", sensor.Name);
                Assert.True(((VnDevice)sensor.LowLevelAccess).IsVn100);
                TestPrograms.WaitFor(() => sensor.DataStreams.Any(ds => ds.Name == "YawPitchRoll"));
                var attitude = sensor.DataStreams.Single(ds => ds.Name == "YawPitchRoll");
                Assert.Equal(typeof(YawPitchRoll), attitude.Type);
                Assert.Contains(attitude, program.DataSystem.DataStreams);
                var values = 0;
                // Counts values rather than events, since one event can carry several values.
                attitude.TimedDataAppended += (s, e) => values += e.YValues.Length;
                TestPrograms.WaitFor(() => values >= 3);
                // Items[0] is the first log row, and its fourth sub-item holds the message.
                Assert.Contains("Connected to VN-100 0100000101", TestPrograms.Find<ListView>(program.LogView).Items[0].SubItems[3].Text);

                // Disconnecting from the menu acts on the selected sensor, so the sensor is made
                // the primary selection first.
                program.ElementRepository.PrimarySelectedElement = sensor;
                Assert.True(program.Menu.CanDisconnectFromSelectedSensor);
                TestPrograms.MenuItem(program, "File", "Disconnect from Sensor").PerformClick();
                Assert.Empty(program.SensorSystem.Sensors);
                Assert.DoesNotContain(attitude, program.DataSystem.DataStreams);
                // With no sensor left, disconnecting must be disabled again.
                Assert.False(program.Menu.CanDisconnectFromSelectedSensor);
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void WithoutTheQueryTheSensorIsNamedFromItsPort()
        {
            var program = TestPrograms.Start();
            try
            {
                // The false argument connects without the device query.
                var sensor = TestPrograms.Connect(program, "Simulated VN-200", false);
                Assert.Equal("Simulated VN-200", sensor.Name);
                Assert.Equal(VnDeviceType.Unknown, ((VnDevice)sensor.LowLevelAccess).DeviceType);
            }
            finally
            {
                program.Workspace.Close();
            }
        }
    }
}
