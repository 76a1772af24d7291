namespace TorteDex.SensorExplorer.Model.Graphing
{
    public enum AxisMode
    {
        Fixed,
        AutoScaled
    }

    /// <summary>
    /// An axis of a graph. Range is the fixed range, or null.
    /// </summary>
    public class Axis
    {
        public Axis(string name, AxisMode mode, Range range)
        {
            Name = name;
            Mode = mode;
            Range = range;
        }

        public string Name { get; private set; }

        public AxisMode Mode { get; set; }

        public Range Range { get; private set; }
    }

    public class Range
    {
        public Range(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public double Minimum { get; private set; }

        public double Maximum { get; private set; }
    }

    /// <summary>
    /// The legend of a graph.
    /// </summary>
    public class Legend
    {
        public Legend(Graph graph)
        {
            Graph = graph;
        }

        public Graph Graph { get; private set; }
    }
}
