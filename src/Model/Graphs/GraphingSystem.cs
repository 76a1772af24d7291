using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using TorteDex.Maths.Kinematics;
using TorteDex.Maths.LinearAlgebra;
using TorteDex.Maths.Navigation;
using TorteDex.SensorExplorer.Model.Graphics;
using TorteDex.SensorExplorer.Model.Graphing;
using TorteDex.SensorExplorer.Model.ProgramSystems;

namespace TorteDex.SensorExplorer.Model.Graphs
{
    /// <summary>
    /// Makes and removes graphs and their plots. A graph follows its streams until it is removed.
    /// </summary>
    public class GraphingSystem : NotifyingObject, IGraphingSystem
    {
        private static readonly Color[] PlotColors = { Color.Red, Color.Green, Color.Blue, Color.Orange, Color.Purple, Color.Teal, Color.Brown };

        private readonly ObservableCollection<Graph> _graphs = new ObservableCollection<Graph>();
        private readonly Dictionary<DynamicGraphType, Graph> _dynamicGraphs = new Dictionary<DynamicGraphType, Graph>();
        private int _graphCount;

        public GraphingSystem()
        {
            GlobalGraphOptions = new Graph("(all graphs)");
            GlobalGraphProperties = new GraphProperties(GlobalGraphOptions, _graphs);
        }

        public ObservableCollection<Graph> Graphs
        {
            get { return _graphs; }
        }

        public Graph GlobalGraphOptions { get; private set; }

        public object GlobalGraphProperties { get; private set; }

        public IEnumerable<DynamicGraphType> AssignedDynamicGraphTypes
        {
            get { return _dynamicGraphs.Keys; }
        }

        /// <summary>
        /// Adds a graph with a time axis and one auto-scaled value axis, in the colours of all
        /// graphs. A null name gives "Graph N".
        /// </summary>
        public Graph AddGraph(string name, string yAxisName)
        {
            _graphCount++;
            var graph = new Graph(name ?? "Graph " + _graphCount)
            {
                BackgroundColor = GlobalGraphOptions.BackgroundColor,
                BorderColor = GlobalGraphOptions.BorderColor,
                TextColor = GlobalGraphOptions.TextColor,
                LayoutMode = GlobalGraphOptions.LayoutMode
            };
            graph.XAxes.Add(new Axis("Time", AxisMode.AutoScaled, null));
            graph.YAxes.Add(new Axis(yAxisName, AxisMode.AutoScaled, new Range(-1, 1)));
            _graphs.Add(graph);
            return graph;
        }

        /// <summary>
        /// The streams the program graphs by name: the quantity a graph of the stream shows, and
        /// its axis.
        /// </summary>
        public static readonly Dictionary<string, string[]> StreamGraphs = new Dictionary<string, string[]>
        {
            { "YawPitchRoll", new[] { "Attitude", "deg" } }, { "Acceleration", new[] { "Acceleration", "m / s^2" } },
            { "AccelerationLinearNed", new[] { "Acceleration (Linear NED)", "m / s^2" } }, { "Magnetic", new[] { "Magnetic", "gauss" } },
            { "AngularRate", new[] { "Angular Rate", "degs / sec" } },
            { "UncompensatedAngularRate", new[] { "Uncompensated Angular Rate", "degs / sec" } },
            { "Temperature", new[] { "Temperature", "C" } }, { "Pressure", new[] { "Pressure", "kPa" } },
            { "Position", new[] { "Position", "deg" } }, { "AttitudeUncertainty", new[] { "Attitude Uncertainty", "deg" } },
            { "Velocity", new[] { "Velocity", "m / s" } }
        };

        /// <summary>
        /// Adds a graph of the stream, named after its quantity and its source, with a plot of
        /// each component of the stream; positions are scaled independently.
        /// </summary>
        public Graph AddStreamGraph(DataStream dataStream, string sourceName)
        {
            var graphKind = StreamGraphs[dataStream.Name];
            var graph = AddGraph(graphKind[0] + " (" + sourceName + ")", graphKind[1]);
            if (dataStream.Name == "Position")
            {
                graph.LayoutMode = Graph.GraphLayoutMode.IndependentlyScaled;
            }
            AddPlots(graph, dataStream);
            return graph;
        }

        /// <summary>
        /// Adds a plot of each component of the stream's values (Yaw / Pitch / Roll, X / Y / Z,
        /// Latitude / Longitude / Altitude), or one plot of a scalar stream.
        /// </summary>
        public void AddPlots(Graph graph, DataStream dataStream)
        {
            if (dataStream.Type == typeof(YawPitchRoll))
            {
                AddComponentPlots(graph, dataStream, new[] { "Yaw", "Pitch", "Roll" }, new[] { "Yaw", "Pitch", "Roll" });
            }
            else if (dataStream.Type == typeof(Vector3))
            {
                AddComponentPlots(graph, dataStream, new[] { "X", "Y", "Z" }, new[] { "X", "Y", "Z" });
            }
            else if (dataStream.Type == typeof(Location))
            {
                AddComponentPlots(graph, dataStream, new[] { "Lla.X", "Lla.Y", "Lla.Z" }, new[] { "Latitude", "Longitude", "Altitude" });
            }
            else
            {
                AddPlot(graph, dataStream, null, dataStream.Name);
            }
        }

        public void AddPlot(Graph graph, DataStreamProperty property)
        {
            AddPlot(graph, property.DataStream, property.PropertyName, property.PropertyName);
        }

        /// <summary>
        /// Removes the graph; its plots stop following their streams.
        /// </summary>
        public void RemoveGraph(Graph graph)
        {
            foreach (var plot in graph.Plots)
            {
                plot.Detach();
            }
            _graphs.Remove(graph);
            var dynamicType = _dynamicGraphs.Where(kv => kv.Value == graph).Select(kv => (DynamicGraphType?)kv.Key).FirstOrDefault();
            if (dynamicType.HasValue)
            {
                _dynamicGraphs.Remove(dynamicType.Value);
                OnPropertyChanged("AssignedDynamicGraphTypes");
            }
        }

        /// <summary>
        /// Keeps the graph as the one of its dynamic type until it is removed.
        /// </summary>
        public void AssignDynamicGraph(DynamicGraphType graphType, Graph graph)
        {
            _dynamicGraphs[graphType] = graph;
            OnPropertyChanged("AssignedDynamicGraphTypes");
        }

        public Graph GetDynamicGraph(DynamicGraphType graphType)
        {
            Graph graph;
            _dynamicGraphs.TryGetValue(graphType, out graph);
            return graph;
        }

        private void AddComponentPlots(Graph graph, DataStream dataStream, string[] paths, string[] names)
        {
            for (var i = 0; i < paths.Length; i++)
            {
                AddPlot(graph, dataStream, paths[i], names[i]);
            }
        }

        private void AddPlot(Graph graph, DataStream dataStream, string propertyName, string name)
        {
            var color = PlotColors[graph.Plots.Count % PlotColors.Length];
            graph.Plots.Add(new Plot(name, color, graph.XAxes[0], graph.YAxes[0], dataStream, propertyName));
        }
    }
}
