namespace TorteDex.SensorExplorer.Views.Graphing
{
    using System;
    using System.Windows.Forms;
    using Model;
    using Model.Data;
    using Model.Graphing;

    /// <summary>
    /// Represents a view for a graph to display measurements in multiple ways.
    /// </summary>
    public interface IGraphView : IDisposable
    {
        /// <summary>
        /// Fired when the user wishes to add a data stream from a sensor.
        /// </summary>
        event EventHandler<RequestAddDataStream> RequestAddDataStream;

        /// <summary>
        /// Fired when the user wishes to add a data stream property.
        /// </summary>
        event EventHandler<SingleValueEventArgs<DataStreamProperty>> RequestAddDataStreamProperty;

        /// <summary>
        /// Fired when the user requests selecting a particular plot.
        /// </summary>
        event EventHandler<SingleValueEventArgs<Plot>> RequestSelectPlot;

        /// <summary>
        /// Fired when the user requests sliding a particular plot.
        /// </summary>
        event EventHandler<DoubleValueEventArgs<Plot, double>> RequestSlidePlot;

        /// <summary>
        /// Gets the current Y-axis range that is being displayed for the provided Y-axis.
        /// </summary>
        /// <param name="yAxis">The Y-axis from which to retrieve the corresponding range currently being displayed.</param>
        /// <returns>Returns the current range being displayed.</returns>
        Range GetCurrentRangeForYAxis(Axis yAxis);

        /// <summary>
        /// Gets the <see cref="Graph"/> that this view is displaying.
        /// </summary>
        Graph TheGraph { get; }

        /// <summary>
        /// Gets a <see cref="Control"/> containing the user interface of the graph view.
        /// </summary>
        Control UiControl { get; }
    }
}
