/*
 * Checks the graph pages the program opens for a connected simulated sensor. The constructor
 * starts the program, connects the sensor and waits until its attitude, acceleration and
 * temperature streams exist; xUnit builds a new instance for each test and calls Dispose
 * afterwards, which closes the workspace. Plotted values are read by reflection from the graph
 * view's private plot map and each scatter plot's ring buffer, so the tests see what the view
 * holds. Handlers that menus and docking would call are raised by name through
 * TestPrograms.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ComponentFactory.Krypton.Docking;
using ComponentFactory.Krypton.Navigator;
using NationalInstruments.UI;
using TorteDex.Maths.Kinematics;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Graphics;
using TorteDex.SensorExplorer.Model.Graphing;
using TorteDex.SensorExplorer.Views.Graphing;
using TorteDex.SensorExplorer.Views.Projects;
using TorteDex.SensorExplorer.Views.Workspace;
using Xunit;

namespace TorteDex.SensorExplorer.Tests
{
    public class GraphTests : IDisposable
    {
        private readonly SensorExplorerProgram _program;
        private readonly Sensor _sensor;

        public GraphTests()
        {
            _program = TestPrograms.Start();
            _sensor = TestPrograms.Connect(_program, "Simulated VN-100");
            TestPrograms.WaitFor(() => new[] { "YawPitchRoll", "Acceleration", "Temperature" }.All(n => _sensor.DataStreams.Any(ds => ds.Name == n)));
        }

        public void Dispose()
        {
            _program.Workspace.Close();
        }

        [Fact]
        public void TheAccelerationGraphShowsMetresPerSecondSquaredAndGAfterChoosingG()
        {
            _program.ShowAccelerationGraph(_sensor);
            var graph = _program.GraphingSystem.Graphs.Single();
            Assert.Equal("Acceleration (VN-100 0100000101)", graph.Name);
            var view = GraphView(graph);
            // Waits until every plot holds at least one point before last values are read.
            TestPrograms.WaitFor(() => graph.Plots.All(p => Plotted(view, p).Length > 0));
            // The length of the three last values should be near gravity, between 9.0 and 10.6
            // m/s².
            Assert.InRange(Magnitude(view, graph), 9.0, 10.6);

            TestPrograms.Invoke(view, "UnitsGOnClick", null, EventArgs.Empty);
            TestPrograms.WaitFor(() => graph.Plots.All(p => Plotted(view, p).Length > 0));
            // The same range divided by standard gravity, 9.80665, is about 0.92 to 1.08 g.
            Assert.InRange(Magnitude(view, graph), 9.0 / 9.80665, 10.6 / 9.80665);
        }

        [Fact]
        public void TheTemperatureGraphShowsCelsius()
        {
            _program.ShowTemperatureGraph(_sensor);
            var graph = _program.GraphingSystem.Graphs.Single();
            var view = GraphView(graph);
            TestPrograms.WaitFor(() => Plotted(view, graph.Plots[0]).Length > 0);
            // The last plotted temperature must lie between 15 and 35, a room temperature in
            // Celsius; a kelvin value near 298 would fail.
            Assert.InRange(Plotted(view, graph.Plots[0]).Last(), 15, 35);
        }

        [Fact]
        public void PrintingAnIndividualGraphsGraphDrawsEachPlotInItsOwnShare()
        {
            _program.ShowAccelerationGraph(_sensor);
            var graph = _program.GraphingSystem.Graphs.Single();
            graph.LayoutMode = Graph.GraphLayoutMode.Individual;
            var view = GraphView(graph);
            // Waits for at least two points per plot before drawing.
            TestPrograms.WaitFor(() => graph.Plots.All(p => Plotted(view, p).Length > 1));

            using (var bitmap = new System.Drawing.Bitmap(900, 300))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    // Draws into a 900 by 300 bitmap; in individual layout, each of the three
                    // plots is checked in its own third of the width.
                    view.Draw(graphics, new System.Drawing.Rectangle(0, 0, 900, 300));
                }
                for (var i = 0; i < 3; i++)
                {
                    var color = graph.Plots[i].Color.ToArgb();
                    // Plot i must colour at least one pixel in the columns from 300·i to 300·i +
                    // 299; for example, plot 1 must appear at x 300 to 599.
                    Assert.Contains(Enumerable.Range(300 * i, 300), x => Enumerable.Range(0, 300).Any(y => bitmap.GetPixel(x, y).ToArgb() == color));
                }
            }
        }

        [Fact]
        public void ADroppedYawAddsOnePlotThatFollowsTheYaw()
        {
            TestPrograms.Invoke(_program.ProjectView, "NodeRequestAddGraph", null, EventArgs.Empty);
            var graph = _program.GraphingSystem.Graphs.Single();
            var view = GraphView(graph);
            var attitude = _sensor.DataStreams.Single(ds => ds.Name == "YawPitchRoll");

            var drop = new DataObject(new DataStreamProperty(attitude, "Yaw"));
            TestPrograms.Invoke(view, "ScatterGraphDragDrop", null, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));

            Assert.Equal("Yaw", graph.Plots.Single().Name);
            double? yaw = null;
            // Records the yaw of each newly appended attitude; after one arrives, the plot's last
            // point must match it to six decimals.
            attitude.TimedDataAppended += (s, e) => yaw = ((YawPitchRoll)e.YValues.Last()).Yaw;
            TestPrograms.WaitFor(() => yaw.HasValue);
            Assert.Equal(yaw.Value, Plotted(view, graph.Plots[0]).Last(), 6);

            // A plot taken out of a graph, the "(all graphs)" one too, leaves it and its view.
            var plot = graph.Plots.Single();
            graph.Plots.Remove(plot);
            // The view's plot map no longer holds the removed plot, so the dictionary lookup in
            // Plotted throws.
            Assert.Throws<KeyNotFoundException>(() => Plotted(view, plot));
            _program.GraphingSystem.GlobalGraphOptions.Plots.Add(plot);
            // Adding and then removing the same plot in the all-graphs options must leave that
            // list empty.
            _program.GraphingSystem.GlobalGraphOptions.Plots.Remove(plot);
            Assert.Empty(_program.GraphingSystem.GlobalGraphOptions.Plots);
        }

        [Fact]
        public void RemovingAGraphClosesItsPageAndClosingThePageRemovesTheGraph()
        {
            _program.ShowAttitudeGraph(_sensor);
            _program.ShowMagneticGraph(_sensor);
            var attitudeGraph = _program.GraphingSystem.Graphs[0];
            var magneticGraph = _program.GraphingSystem.Graphs[1];
            var attitudePage = (KryptonPage)GraphView(attitudeGraph).Parent;
            var magneticPage = (KryptonPage)GraphView(magneticGraph).Parent;

            // Removing a graph from the project tree must also close its docking page; the close
            // request that follows checks the other direction, where closing the page removes the
            // graph.
            TestPrograms.Invoke(_program.ProjectView, "NodeRequestRemoveGraph", null, new SingleValueEventArgs<Graph>(attitudeGraph));
            Assert.DoesNotContain(attitudeGraph, _program.GraphingSystem.Graphs);
            Assert.DoesNotContain(_program.Workspace._kDockManager.Cells, c => c.Pages.Contains(attitudePage));

            TestPrograms.Invoke(_program.Workspace, "KDockManagerPageCloseRequest", null, new CloseRequestEventArgs(magneticPage.UniqueName));
            Assert.Empty(_program.GraphingSystem.Graphs);
            Assert.DoesNotContain(_program.Workspace._kDockManager.Cells, c => c.Pages.Contains(magneticPage));
        }

        [Fact]
        public void TheDynamicAttitudeGraphIsCheckedWhileOpenAndASecondClickClosesIt()
        {
            _program.ElementRepository.PrimarySelectedElement = _sensor;
            // The menu item is found by its path of captions and acts on the primary selected
            // element set just above.
            var attitude = TestPrograms.MenuItem(_program, "View", "Dynamic Graphs", "Attitude");

            attitude.PerformClick();
            Assert.Equal(DynamicGraphType.Attitude, Assert.Single(_program.GraphingSystem.AssignedDynamicGraphTypes));
            Assert.True(attitude.Checked);
            // The one open attitude graph holds three plots.
            Assert.Equal(3, _program.GraphingSystem.Graphs.Single().Plots.Count);

            attitude.PerformClick();
            Assert.Empty(_program.GraphingSystem.AssignedDynamicGraphTypes);
            Assert.False(attitude.Checked);
            Assert.Empty(_program.GraphingSystem.Graphs);
        }

        private NiSimpleGraphView GraphView(Graph graph)
        {
            // Single throws if no view, or more than one, shows this graph.
            return TestPrograms.All<NiSimpleGraphView>(_program.Workspace).Single(v => v.TheGraph == graph);
        }

        private static double Magnitude(NiSimpleGraphView view, Graph graph)
        {
            // Euclidean length of the plots' last values; for example, 0.1, -0.2 and -9.8 give
            // √96.09 ≈ 9.80.
            return Math.Sqrt(graph.Plots.Sum(p => Math.Pow(Plotted(view, p).Last(), 2)));
        }

        /// <summary>
        /// The values the graph view has plotted for the plot, oldest first.
        /// </summary>
        private static double[] Plotted(NiSimpleGraphView view, Plot plot)
        {
            var plots = (Dictionary<Plot, ScatterPlot>)typeof(NiSimpleGraphView)
                .GetField("_mapPlots", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            var scatterPlot = plots[plot];
            Func<string, object> field = name => typeof(ScatterPlot).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scatterPlot);
            var ys = (double[])field("_ys");
            var start = (int)field("_start");
            var count = (int)field("_count");
            // The buffer is circular: count values are read from _start onwards and wrap past the
            // end, so length 4, start 3 and count 2 read indices 3 and 0.
            return Enumerable.Range(0, count).Select(i => ys[(start + i) % ys.Length]).ToArray();
        }
    }
}
