/*
 * Opens a 3D view for a connected simulated sensor and checks the attitudes it receives, its
 * projection menu and the closing of its page. The view's private attitude list is read by
 * reflection, and the page close is raised by name through the workspace's close-request handler.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ComponentFactory.Krypton.Docking;
using ComponentFactory.Krypton.Navigator;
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

                // The list must hold just one attitude, and it must equal the stream's latest yaw,
                // pitch and roll.
                TestPrograms.WaitFor(() => attitudes.Count == 1 && attitudes[0].AsYpr == stream.LastValue);
                Assert.Equal(ProjectionType.Perspective, view.Projection);

                var orthographic = TestPrograms.MenuItem(program, "View", "3D Projection Type", "Orthographic");
                orthographic.PerformClick();
                Assert.Equal(ProjectionType.Orthographic, view.Projection);
                Assert.True(orthographic.Checked);

                var page = (KryptonPage)view.Parent;
                // The page's navigator must show a close button, so the view can be closed from
                // its page.
                Assert.NotEqual(ButtonDisplay.Hide, ((KryptonNavigator)page.Parent).Button.CloseButtonDisplay);
                TestPrograms.Invoke(program.Workspace, "KDockManagerPageCloseRequest", null, new CloseRequestEventArgs(page.UniqueName));
                // Closing the page disposes the view and removes the page from every dock cell.
                Assert.True(view.IsDisposed);
                Assert.DoesNotContain(program.Workspace._kDockManager.Cells, c => c.Pages.Contains(page));
            }
            finally
            {
                program.Workspace.Close();
            }
        }
    }
}
