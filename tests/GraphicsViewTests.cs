using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TorteDex.Maths.Kinematics;
using TorteDex.SensorExplorer.Model.Graphics;
using TorteDex.SensorExplorer.Views;
using Xunit;

namespace TorteDex.SensorExplorer.Tests
{
    public class GraphicsViewTests
    {
        [Fact]
        public void A3DViewReceivesTheSensorsAttitudesAndTheProjectionChosenInTheViewMenu()
        {
            var program = TestPrograms.Start();
            try
            {
                var sensor = TestPrograms.Connect(program, "Simulated VN-100");
                TestPrograms.WaitFor(() => sensor.DataStreams.Any(ds => ds.Name == "YawPitchRoll"));
                program.Show3DView(sensor);
                var view = TestPrograms.Find<MultiSensorGraphicsView>(program.Workspace);
                var attitudes = (List<Attitude>)typeof(MultiSensorGraphicsView).GetField("_attitudes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
                var stream = sensor.DataStreams.Single(ds => ds.Name == "YawPitchRoll");

                TestPrograms.WaitFor(() => attitudes.Count == 1 && attitudes[0].AsYpr == stream.LastValue);
                Assert.Equal(ProjectionType.Perspective, view.Projection);

                var orthographic = TestPrograms.MenuItem(program, "View", "3D Projection Type", "Orthographic");
                orthographic.PerformClick();
                Assert.Equal(ProjectionType.Orthographic, view.Projection);
                Assert.True(orthographic.Checked);
            }
            finally
            {
                program.Workspace.Close();
            }
        }
    }
}
