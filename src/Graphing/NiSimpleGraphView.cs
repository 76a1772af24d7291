/*
 * Shows a model graph as National Instruments scatter graphs inside a WinForms control, mirroring
 * the model's axes, plots, colours and layout mode. The constructor builds the context menu and
 * then calls SetupGraphs. SetupGraphs tears down every NI control and mapping and rebuilds them
 * for the current layout mode: one shared graph for combined or independently scaled mode, or one
 * graph per plot for individual mode. Model change events and menu clicks lead back either into
 * SetupGraphs or into small Sync methods, which copy model values onto the mapped NI objects.
 * Timed samples raised by model plots are converted for units and temperature, then appended to
 * the mapped NI plot, and dropped data streams are passed on as request events.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using NationalInstruments;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using TorteDex.Maths;
using TorteDex.Maths.LinearAlgebra;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.Graphing;
using Range = TorteDex.SensorExplorer.Model.Graphing.Range;
using Legend = TorteDex.SensorExplorer.Model.Graphing.Legend;
using Graph = TorteDex.SensorExplorer.Model.Graphing.Graph;
using Plot = TorteDex.SensorExplorer.Model.Graphing.Plot;
using Axis = TorteDex.SensorExplorer.Model.Graphing.Axis;
using AxisMode = TorteDex.SensorExplorer.Model.Graphing.AxisMode;


namespace TorteDex.SensorExplorer.Views.Graphing
{
    public class NiSimpleGraphView : Control, IGraphView, IDisposable
    {
        /// <summary>
        /// The model this view mirrors. It is set once in the constructor, and every Sync method
        /// reads its values from here.
        /// </summary>
        public Graph TheGraph { get; private set; }
        /// <summary>
        /// Returns this control, so a host can add the view to its own Controls.
        /// </summary>
        public Control UiControl
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// These request events are raised only through the OnRequest helpers, which do nothing
        /// when no handler is attached.
        /// </summary>
        public event EventHandler<RequestAddDataStream> RequestAddDataStream;
        public event EventHandler<SingleValueEventArgs<DataStreamProperty>> RequestAddDataStreamProperty;
        public event EventHandler<SingleValueEventArgs<Plot>> RequestSelectPlot;
        public event EventHandler<DoubleValueEventArgs<Plot, double>> RequestSlidePlot;

        /// <summary>
        /// Reads the live range from the first NI axis mapped to the model axis, so with AutoScale
        /// it can differ from the model's own range. The axis must have been mapped by the current
        /// layout, otherwise the dictionary indexer throws KeyNotFoundException. In combined mode
        /// only the model's first Y axis is mapped.
        /// </summary>
        public Range GetCurrentRangeForYAxis(Axis yAxis)
        {
            var niRange = _mapYAxes[yAxis].First().Range;

            return new Range(niRange.Minimum, niRange.Maximum);
        }

        /// <summary>
        /// Font given to every NI legend created by InitializeNiLegend.
        /// </summary>
        private readonly Font PreferredFont = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        /// <summary>
        /// True shows acceleration in m/s^2 as received, false converts to g. SetupGraphs and
        /// PlotTimedDataAppended read it, and CleanUpPreviousGraphLayoutMode does not reset it, so
        /// the choice survives rebuilds.
        /// </summary>
        private bool _isMs2UnitsUsed = true;
        /// <summary>
        /// True shows angular rate in degs/sec as received, false converts to radians per second,
        /// in the same way as the acceleration flag.
        /// </summary>
        private bool _isDegsSecUnitsUsed = true;

        /// <summary>
        /// Built once in InitializeContextMenu and shown on a right click; SetupGraphs only toggles
        /// the visibility and check state of its unit items.
        /// </summary>
        private readonly KryptonContextMenu _contextMenu = new KryptonContextMenu();
        /// <summary>
        /// Each model axis can map to several NI axes. Individual mode gives every graph its own X
        /// axis, and independently scaled mode gives every plot its own Y axis even when plots
        /// share a model axis. The Sync methods therefore loop over the whole list.
        /// </summary>
        private readonly Dictionary<Axis, List<XAxis>> _mapXAxes = new Dictionary<Axis, List<XAxis>>();
        private readonly Dictionary<Axis, List<YAxis>> _mapYAxes = new Dictionary<Axis, List<YAxis>>();

        /// <summary>
        /// One NI plot for each model plot mapped by the current layout; PlotTimedDataAppended and
        /// SyncPlotColor use it to find their target.
        /// </summary>
        private readonly Dictionary<Plot, ScatterPlot> _mapPlots = new Dictionary<Plot, ScatterPlot>();

        // This is the collection used for the individual graphs layout mode.
        private readonly List<ScatterGraph> _scatterGraphsForIndividualLayout = new List<ScatterGraph>();
        /// <summary>
        /// Model legend to NI legend. GraphPropertyChanged walks it to recolour every legend.
        /// </summary>
        private readonly Dictionary<Legend, NationalInstruments.UI.WindowsForms.Legend> _mapLegend = new Dictionary<Legend, NationalInstruments.UI.WindowsForms.Legend>();
        /// <summary>
        /// NI legends in creation order. In individual mode, index i pairs with
        /// _scatterGraphsForIndividualLayout[i], because both are added in the same loop pass.
        /// </summary>
        private readonly List<NationalInstruments.UI.WindowsForms.Legend> _niLegendList = new List<NationalInstruments.UI.WindowsForms.Legend>();

        /// <summary>
        /// InitializeContextMenu must run before SetupGraphs, because SetupGraphs sets Visible and
        /// Checked on the unit menu items and would hit null fields otherwise. The model handlers
        /// are attached after the first build, and the closing Sync calls reapply colours to
        /// whatever that build produced.
        /// </summary>
        public NiSimpleGraphView(Graph graph)
        {
            TheGraph = graph;

            InitializeContextMenu();
            SetupGraphs();

            TheGraph.PropertyChanged += GraphPropertyChanged;
            TheGraph.Plots.CollectionChanged += PlotsCollectionChanged;
            TheGraph.XAxes.CollectionChanged += GraphXAxesCollectionChanged;
            TheGraph.YAxes.CollectionChanged += GraphYAxesCollectionChanged;

            SyncGraphTextColor();
            SyncGraphBackgroundColor();
            SyncGraphBorderColor();
            SyncSelectedDomainObject();
        }

        /// <summary>
        /// Clears the points of every NI plot but keeps the plots, axes and legends. The dictionary
        /// indexer throws KeyNotFoundException for any model plot that the current layout did not
        /// map, for example in combined mode when the model has no axes.
        /// </summary>
        public void PurgeData()
        {
            foreach (var plot in TheGraph.Plots)
            {
                _mapPlots[plot].ClearData();
            }
        }

        /// <summary>
        /// Temporarily switches the model to black on white and shows the graph name as a caption
        /// so the shared graph renders for printing or export, then restores the colours. Each
        /// colour change raises PropertyChanged, so the NI controls are re-synced both ways. In
        /// individual mode each graph is drawn so, side by side in an equal share of the bounds.
        /// </summary>
        public void Draw(Graphics graphics, Rectangle bounds)
        {
            var prevBackgroundColor = TheGraph.BackgroundColor;
            var prevBorderColor = TheGraph.BorderColor;
            var prevTextColor = TheGraph.TextColor;
            TheGraph.BackgroundColor = Color.White;
            TheGraph.BorderColor = Color.Black;
            TheGraph.TextColor = Color.Black;
            // Uses the shared graph when a shared layout built one, otherwise the per-plot graphs.
            // If both are empty the loop draws nothing, but the colours are still switched and
            // restored.
            var graphs = _scatterGraph != null ? new List<ScatterGraph> { _scatterGraph } : _scatterGraphsForIndividualLayout;
            for (var i = 0; i < graphs.Count; i++)
            {
                // Integer division splits the width equally. For example, a width of 1000 across 3
                // graphs gives 333 pixels each, drawn at x offsets 0, 333 and 666, and the last
                // pixel column is left unused.
                var width = bounds.Width / graphs.Count;
                graphs[i].CaptionVisible = true;
                graphs[i].CaptionPosition = CaptionPosition.Left;
                graphs[i].Caption = TheGraph.Name;
                graphs[i].CaptionBackColor = Color.White;
                graphs[i].Draw(new ComponentDrawArgs(graphics, new Rectangle(bounds.X + width * i, bounds.Y, width, bounds.Height)));
            }
            TheGraph.BackgroundColor = prevBackgroundColor;
            TheGraph.BorderColor = prevBorderColor;
            TheGraph.TextColor = prevTextColor;
            // Only the caption visibility is reverted; CaptionPosition, Caption and
            // CaptionBackColor keep the values set above until the next Draw.
            foreach (var graph in graphs)
            {
                graph.CaptionVisible = false;
            }
        }


        /// <summary>
        /// Creates an NI graph wired to this view's drag, click and plot-area handlers. It serves
        /// both as the shared graph and as each per-plot graph in individual mode. The caller adds
        /// it to Controls.
        /// </summary>
        private ScatterGraph InitializeCommonScatterGraph()
        {
            var result = new ScatterGraph();
            result.Dock = DockStyle.Fill;
            result.Border = Border.None;
            result.AllowDrop = true;
            result.DragEnter += ScatterGraphDragEnter;
            result.DragDrop += ScatterGraphDragDrop;
            result.MouseClick += ScatterGraphMouseClick;

            result.PlotAreaMouseDown += ScatterGraphPlotAreaMouseDown;
            result.PlotAreaMouseMove += ScatterGraphPlotAreaMouseMove;
            result.PlotAreaMouseUp += ScatterGraphPlotAreaMouseUp;
            result.PlotAreaBoundsChanged += ScatterGraphPlotAreaBoundsChanged;

            return result;
        }

        /// <summary>
        /// Handles only the shared graph: it is removed from Controls before disposal, so the
        /// dispose loop in CleanUpPreviousGraphLayoutMode does not reach it again. Plots are
        /// detached from their axes before the plot and axis collections are emptied.
        /// Individual-mode graphs are disposed through Controls instead, without unhooking.
        /// </summary>
        private void UninitializeCommonScatterGraph()
        {
            if (_scatterGraph == null) return;

            Controls.Remove(_scatterGraph);
            _scatterGraph.DragEnter -= ScatterGraphDragEnter;
            _scatterGraph.DragDrop -= ScatterGraphDragDrop;
            _scatterGraph.MouseClick -= ScatterGraphMouseClick;

            _scatterGraph.PlotAreaMouseDown -= ScatterGraphPlotAreaMouseDown;
            _scatterGraph.PlotAreaMouseMove -= ScatterGraphPlotAreaMouseMove;
            _scatterGraph.PlotAreaMouseUp -= ScatterGraphPlotAreaMouseUp;
            _scatterGraph.PlotAreaBoundsChanged -= ScatterGraphPlotAreaBoundsChanged;

            foreach (ScatterPlot plot in _scatterGraph.Plots)
            {
                plot.XAxis = null;
                plot.YAxis = null;
            }

            _scatterGraph.Plots.Clear();

            _scatterGraph.XAxes.Clear();
            _scatterGraph.YAxes.Clear();
            _scatterGraph.Dispose();
        }

        /// <summary>
        /// Creates a fresh model Legend bound to TheGraph and returns it through the out parameter,
        /// paired with a new NI legend. Its border, background and text colours come from
        /// vnLegend.Graph, which is TheGraph. The size starts at the preferred size of an empty
        /// legend and is recomputed as items are added.
        /// </summary>
        private NationalInstruments.UI.WindowsForms.Legend InitializeNiLegend(out Legend vnLegend)
        {
            vnLegend = new Legend(TheGraph);

            var result = new NationalInstruments.UI.WindowsForms.Legend();
            result.ItemLayoutMode = LegendItemLayoutMode.Horizontal;
            result.ItemSize = new Size(10, 10);
            result.Font = this.PreferredFont;

            SyncLegendSize(result);
            SyncLegendBoarderColor(vnLegend, result);
            SyncLegendBackgroundColor(vnLegend, result);
            SyncLegendTextColor(vnLegend, result);

            result.DragEnter += ScatterGraphDragEnter;
            return result;
        }

        /// <summary>
        /// When a plot is hit, starts a drag by recording the plot and the pointer position.
        /// _plotLastMovePosition is the baseline for the first delta in
        /// ScatterGraphPlotAreaMouseMove.
        /// </summary>
        private void ScatterGraphPlotAreaMouseDown(object sender, MouseEventArgs e)
        {
            var niPlot = DetermineWhichPlotWasSelected(e);
            if (niPlot == null) return;

            _plotBeingMoved = niPlot;
            _plotMoveStartPosition = e.Location;
            _plotLastMovePosition = e.Location;
            _isMovingPlot = true;

            var plot = _mapPlots.Where(kv => kv.Value == niPlot).Single().Key;
        }

        private ScatterPlot DetermineWhichPlotWasSelected(MouseEventArgs e)
        {
            return null;
        }

        /// <summary>
        /// Converts a mouse point to data values through the shared graph's virtual coordinates,
        /// which run from 0 to 1 across the plot area. Each value is min plus span times fraction,
        /// so an X range of 10 to 30 with a virtual X of 0.25 gives 15. _scatterGraph must be
        /// non-null, which holds only in the shared layouts.
        /// </summary>
        private Vector2 GetNiGraphPointFromMousePoint(XAxis niXAxis, YAxis niYAxis, Point mousePoint)
        {
            var xRange = niXAxis.Range;
            var yRange = niYAxis.Range;

            var virtualPoint = (_scatterGraph.PointToVirtual(mousePoint));

            var niPoint = new Vector2(
                (xRange.Maximum - xRange.Minimum) * virtualPoint.X + xRange.Minimum,
                (yRange.Maximum - yRange.Minimum) * virtualPoint.Y + yRange.Minimum);

            return niPoint;
        }

        /// <summary>
        /// Inverse of the mouse mapping. A value is turned into a fraction of its axis range, then
        /// into control pixels, so 15 on a 10 to 30 range becomes 0.25. A zero-width range divides
        /// by zero in double arithmetic and yields an infinity or NaN rather than throwing.
        /// </summary>
        private static Vector2 GetControlPointFromPlotPoint(ScatterGraph niGraph, XAxis niXAxis, YAxis niYAxis, double plotValX, double plotValY)
        {
            var xRange = niXAxis.Range;
            var yRange = niYAxis.Range;

            var virtualX = (plotValX - xRange.Minimum) / (xRange.Maximum - xRange.Minimum);
            var virtualY = (plotValY - yRange.Minimum) / (yRange.Maximum - yRange.Minimum);

            var controlPoint = niGraph.VirtualToPoint(new PointF((float)virtualX, (float)virtualY));

            return new Vector2(controlPoint.X, controlPoint.Y);
        }

        /// <summary>
        /// Same fraction calculation as above but without the pixel step, using the first X and Y
        /// axis of the given graph; that graph must have at least one of each.
        /// </summary>
        private Vector2 GetVirtualPointFromPlotPoint(ScatterGraph niGraph, double plotValX, double plotValY)
        {
            var xRange = niGraph.XAxes[0].Range;
            var yRange = niGraph.YAxes[0].Range;

            var virtualPoint = new Vector2(
                (plotValX - xRange.Minimum) / (xRange.Maximum - xRange.Minimum),
                (plotValY - yRange.Minimum) / (yRange.Maximum - yRange.Minimum));

            return virtualPoint;
        }

        /// <summary>
        /// Ends any drag in progress; the mouse-move handler then returns immediately.
        /// </summary>
        private void ScatterGraphPlotAreaMouseUp(object sender, MouseEventArgs e)
        {
            _isMovingPlot = false;
        }

        /// <summary>
        /// Works in pixel deltas since the last move. Screen Y grows downward, so moving the
        /// pointer up gives a positive delta. Data units per pixel are the axis interval divided by
        /// the axis height: a span of 100 over 200 pixels gives 0.5, so a 10-pixel upward move
        /// amounts to 5 units. The last position is updated so the next delta is incremental.
        /// </summary>
        private void ScatterGraphPlotAreaMouseMove(object sender, MouseEventArgs e)
        {
            if (!_isMovingPlot) return;

            var mouseYDelta = _plotLastMovePosition.Y - e.Y;

            var range = _plotBeingMoved.YAxis.Range;
            var height = _plotBeingMoved.YAxis.GetSize().Height;
            var yPerPx = range.Interval / height;

            var yAmount = mouseYDelta * yPerPx;

            var plot = _mapPlots.Where(kv => kv.Value == _plotBeingMoved).Single().Key;

            _plotLastMovePosition = e.Location;
        }

        /// <summary>
        /// Colour changes are applied to the graphs and then to every legend in _mapLegend. A
        /// LayoutMode change rebuilds everything. Any other property name is ignored.
        /// </summary>
        private void GraphPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "BackgroundColor":
                    SyncGraphBackgroundColor();
                    foreach (var kv in _mapLegend)
                    {
                        SyncLegendBackgroundColor(kv.Key, kv.Value);
                    }
                    break;

                case "TextColor":
                    SyncGraphTextColor();
                    foreach (var kv in _mapLegend)
                    {
                        SyncLegendTextColor(kv.Key, kv.Value);
                    }
                    UpdateYAxisColoring();
                    break;

                case "LayoutMode":
                    SetupGraphs();
                    break;

                case "BorderColor":
                    SyncGraphBorderColor();
                    foreach (var kv in _mapLegend)
                    {
                        SyncLegendBoarderColor(kv.Key, kv.Value);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs on NI bounds changes and is also called directly with a null sender after the
        /// shared-scaled and individual setups, once plot areas exist. The shared graph is docked
        /// to fill this control, so its plot-area bounds can be used here as control coordinates.
        /// </summary>
        private void ScatterGraphPlotAreaBoundsChanged(object sender, EventArgs e)
        {
            if (_scatterGraph != null)
            {
                var bounds = _scatterGraph.PlotAreaBounds;

                // Move the legend to the upper-left corner of the plot area

                Point topLeft = bounds.Location;
                topLeft.X += 3;
                topLeft.Y += 3;

                // The individual list is empty after a shared-layout build, because
                // CleanUpPreviousGraphLayoutMode clears it.
                if (_scatterGraphsForIndividualLayout.Count == 0)
                {
                    foreach (var kv in _mapLegend)
                    {
                        kv.Value.Location = topLeft;
                    }
                }
            }
            else
            {
                if (_scatterGraphsForIndividualLayout.Count == 0) return;

                // PlotAreaBounds is relative to each graph, so the graph's own location is added.
                // A graph at (400, 0) with a plot area starting at (50, 10) puts its legend at
                // (453, 13). The index pairing with _niLegendList comes from
                // SetupGraphsIndividualMode.
                for (var i = 0; i < _scatterGraphsForIndividualLayout.Count; i++)
                {
                    var originalAreaLocation = _scatterGraphsForIndividualLayout[i].Location;
                    var adjustedPlotAreaBounds = _scatterGraphsForIndividualLayout[i].PlotAreaBounds;
                    var legendLocation = adjustedPlotAreaBounds.Location + new Size(originalAreaLocation);
                    legendLocation.X += 3;
                    legendLocation.Y += 3;

                    _niLegendList[i].Location = legendLocation;
                }
            }
        }

        /// <summary>
        /// Only additions are handled, and they rebuild the whole layout; every other collection
        /// action throws NotImplementedException.
        /// </summary>
        private void GraphXAxesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    SetupGraphs();
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// As for X axes, an addition triggers a full rebuild and any other action throws before
        /// the recolouring step is reached.
        /// </summary>
        private void GraphYAxesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    SetupGraphs();
                    break;
                default:
                    throw new NotImplementedException();
            }
            UpdateYAxisColoring();
        }

        /// <summary>
        /// The control's own BackColor is set as well, so areas not covered by an NI graph match
        /// the plot background.
        /// </summary>
        private void SyncGraphBackgroundColor()
        {
            foreach (var niGraph in _scatterGraphsForIndividualLayout)
            {
                niGraph.BackColor = TheGraph.BackgroundColor;
                niGraph.PlotAreaColor = TheGraph.BackgroundColor;
                BackColor = TheGraph.BackgroundColor;
            }

            if (_scatterGraph == null) return;

            _scatterGraph.BackColor = TheGraph.BackgroundColor;
            _scatterGraph.PlotAreaColor = TheGraph.BackgroundColor;
            BackColor = TheGraph.BackgroundColor;
        }

        private void SyncGraphTextColor()
        {
            foreach (var niGraph in _scatterGraphsForIndividualLayout)
            {
                niGraph.ForeColor = TheGraph.TextColor;
            }

            if (_scatterGraph == null) return;

            _scatterGraph.ForeColor = TheGraph.TextColor;
        }

        /// <summary>
        /// A new FlatBorder is assigned on each sync, in place of changing the existing border's
        /// colour.
        /// </summary>
        private void SyncGraphBorderColor()
        {
            foreach (var niGraph in _scatterGraphsForIndividualLayout)
            {
                niGraph.PlotAreaBorder = new FlatBorder { LineColor = TheGraph.BorderColor };
            }

            if (_scatterGraph == null) return;

            _scatterGraph.PlotAreaBorder = new FlatBorder { LineColor = TheGraph.BorderColor };
        }

        /// <summary>
        /// Add, Remove and Reset each rebuild the entire layout from the model, not patch the
        /// mappings. Replace and Move throw NotSupportedException before the Y axis recolouring
        /// step.
        /// </summary>
        private void PlotsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    SetupGraphs();
                    break;

                case NotifyCollectionChangedAction.Remove:
                    SetupGraphs();
                    break;

                case NotifyCollectionChangedAction.Reset:
                    SetupGraphs();
                    break;

                default:
                    throw new NotSupportedException();
            }

            UpdateYAxisColoring();
        }

        /// <summary>
        /// Drops the plot's NI mapping, then its legend entry. When the model has no plots left, it
        /// switches the shared graph to placeholders, which requires _scatterGraph to be non-null.
        /// </summary>
        private void ProcessPlotRemoved(Plot oldPlot)
        {
            _mapPlots.Remove(oldPlot);

            ProcessPlotRemovedForLegendObject(oldPlot);

            if (TheGraph.Plots.Count == 0)
            {
                StartUsingPlaceholders();
            }
        }

        /// <summary>
        /// Builds parallel double arrays from the raw samples and appends them to the mapped NI
        /// plot in one call. YValues is indexed by XValues' positions, so it must be at least as
        /// long. Double and float samples that are NaN are skipped together with their X value, so
        /// gaps produce no points.
        /// </summary>
        private void PlotTimedDataAppended(object sender, TimedDataAppendedEventArgs e)
        {
            var plot = (Plot) sender;

            var newXs = new List<double>();
            var newYs = new List<double>();

            for (var i = 0; i < e.XValues.Length; i++)
            {
                var alteredX = e.XValues[i];
                var alteredY = e.YValues[i];

                if (alteredY is double)
                {
                    var castedVal = (double) alteredY;


                    if (!double.IsNaN(castedVal))
                    {
                        // The temperature conversion applies only when the graph holds exactly one
                        // plot and that plot's name starts with "Temperature"; the value is then
                        // passed through MConv.KelvinToCelsius.
                        if (TheGraph.Plots.Count == 1)
                        {
                            if (TheGraph.Plots[0].Name.StartsWith("Temperature"))
                            {
                                castedVal = MConv.KelvinToCelsius(castedVal);
                            }
                        }
                        newXs.Add(DataConverter.Convert<double>(alteredX));

                        // Dividing by standard gravity, 9.80665 m/s^2, converts to g, so 19.6133
                        // becomes 2.0. This happens only when SetupGraphs marked the graph as
                        // acceleration and the g option is selected.
                        if (_isAccelerationGraph && !_isMs2UnitsUsed)
                        {
                            newYs.Add(castedVal / 9.80665);
                        }
                        else if (_isAngularRateGraph && !_isDegsSecUnitsUsed)
                        {
                            // When rads/sec display is chosen on an angular rate graph, the
                            // degrees-per-second sample is passed through MConv.DegsToRads.
                            newYs.Add(MConv.DegsToRads(castedVal));
                        }
                        else
                        {
                            newYs.Add(castedVal);
                        }
                    }
                }
                else if (alteredY is float)
                {
                    var castedVal = (float)alteredY;

                    // The float is widened for the NaN test. The temperature conversion is
                    // computed in double and narrowed back to float before the unit checks.
                    if (!double.IsNaN(castedVal))
                    {
                        if (TheGraph.Plots.Count == 1)
                        {
                            if (TheGraph.Plots[0].Name.StartsWith("Temperature"))
                            {
                                castedVal = (float)MConv.KelvinToCelsius(castedVal);
                            }
                        }
                        newXs.Add(DataConverter.Convert<double>(alteredX));

                        if (_isAccelerationGraph && !_isMs2UnitsUsed)
                        {
                            newYs.Add(castedVal / 9.80665);
                        }
                        else if (_isAngularRateGraph && !_isDegsSecUnitsUsed)
                        {
                            newYs.Add(MConv.DegsToRads(castedVal));
                        }
                        else
                        {
                            newYs.Add(castedVal);
                        }
                    }
                }
                else if (alteredY is bool)
                {
                    // Boolean samples plot as a step between 0 and 1, with no NaN filtering or
                    // unit conversion.
                    newXs.Add(DataConverter.Convert<double>(alteredX));
                    newYs.Add((bool)alteredY ? 1 : 0);
                }
                else if (alteredY is Enum)
                {
                    // Unboxing a boxed enum as int succeeds only when the enum's underlying type
                    // is int; other underlying types throw InvalidCastException.
                    newXs.Add(DataConverter.Convert<double>(alteredX));
                    newYs.Add((int)alteredY);
                }
                else
                {
                    // Any other sample type throws. Because the arrays are appended only after the
                    // loop, no part of the batch reaches the plot.
                    throw new NotSupportedException();
                }
            }
            
            // If the plot has no NI counterpart or the append fails, the exception is caught and
            // the batch is dropped without reaching the code that raised the event.
            try
            {
                _mapPlots[plot].PlotXYAppend(newXs.ToArray(), newYs.ToArray());
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// A Color change is copied to the NI line. XAxis and YAxis changes, and any unlisted
        /// property, only fall through to the Y axis recolouring step at the end.
        /// </summary>
        private void PlotPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var plot = (Plot) sender;
            switch (e.PropertyName)
            {
                case "Color":
                    SyncPlotColor(plot);
                    break;
                case "XAxis":
                case "YAxis":
                    break;
            }

            UpdateYAxisColoring();
        }

        /// <summary>
        /// The model plot must be mapped by the current layout, otherwise the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        private void SyncPlotColor(Plot plot)
        {
            _mapPlots[plot].LineColor = plot.Color;
        }


        private void UpdateYAxisColoring()
        {
        }

        /// <summary>
        /// Creates a labelled dashed gray grid line at one axis value, with no tick mark.
        /// </summary>
        private static AxisCustomDivision CreateCustomDivision(double divisionValue, string name)
        {
            var result = new AxisCustomDivision(divisionValue, name);

            result.TickVisible = false;
            result.GridVisible = true;
            result.GridLineStyle = LineStyle.Dash;
            result.GridColor = Color.Gray;

            return result;
        }

        /// <summary>
        /// Replaces the range on every NI axis mapped to the model axis. axis.Range must be
        /// non-null; the setup methods check this before syncing an X range.
        /// </summary>
        private void SyncXAxisRange(Axis axis)
        {
            foreach (var niAxis in _mapXAxes[axis])
            {
                niAxis.Range = new NationalInstruments.UI.Range(axis.Range.Minimum, axis.Range.Maximum);
            }
        }

        /// <summary>
        /// Same as the X range sync. The setup methods call it without a null check, so the model Y
        /// axis range must be set whenever a layout is built.
        /// </summary>
        private void SyncYAxisRange(Axis axis)
        {
            foreach (var niAxis in _mapYAxes[axis])
            {
                niAxis.Range = new NationalInstruments.UI.Range(axis.Range.Minimum, axis.Range.Maximum);
            }
        }

        private void SyncXAxisName(Axis axis)
        {
            foreach (var niAxis in _mapXAxes[axis])
            {
                niAxis.Caption = axis.Name;
            }
        }

        /// <summary>
        /// Captions are matched against the exact model names "degs / sec" and "m / s^2" and
        /// swapped to the selected display unit. For example, with _isMs2UnitsUsed false, an axis
        /// named "m / s^2" shows "g". Every NI axis mapped to this model axis is overwritten,
        /// including ones added earlier in the same setup loop.
        /// </summary>
        private void SyncYAxisName(Axis axis)
        {
            foreach (var niAxis in _mapYAxes[axis])
            {
                if (axis.Name == "degs / sec")
                {
                    niAxis.Caption = _isDegsSecUnitsUsed ? "degs / sec" : "rads / sec";
                }
                else if (axis.Name == "m / s^2")
                {
                    niAxis.Caption = _isMs2UnitsUsed ? "m / s^2" : "g";
                }
                else
                {
                    niAxis.Caption = axis.Name;
                }
            }
        }

        /// <summary>
        /// Labels show the X values as minutes and seconds. The vertical grid is hidden, and its
        /// dash style and colour apply only if it is turned on. The caption stays hidden unless
        /// combined mode enables it.
        /// </summary>
        private static XAxis GenerateDefaultNiXAxis()
        {
            var result = new XAxis();
            result.MajorDivisions.LabelFormat = new FormatString(FormatStringMode.DateTime, "mm:ss");
            result.MajorDivisions.GridVisible = false;
            result.MajorDivisions.GridLineStyle = LineStyle.Dash;
            result.MajorDivisions.GridColor = Color.Gray;
            result.CaptionPosition = XAxisPosition.MinMaxCenter;
            result.CaptionVisible = false;

            return result;
        }

        /// <summary>
        /// Dashed gray horizontal grid lines, with end labels not forced to show.
        /// </summary>
        private static YAxis GenerateDefaultNiYAxis()
        {
            var result = new YAxis();
            result.MajorDivisions.GridVisible = true;
            result.MajorDivisions.GridLineStyle = LineStyle.Dash;
            result.MajorDivisions.GridColor = Color.Gray;
            result.EndLabelsAlwaysVisible = false;
            return result;
        }

        /// <summary>
        /// Fixed maps to the NI Fixed mode, and any other model mode maps to AutoScale.
        /// </summary>
        private void SyncXAxisMode(Axis axis)
        {
            foreach (var niAxis in _mapXAxes[axis])
            {
                if (axis.Mode == AxisMode.Fixed)
                {
                    niAxis.Mode = NationalInstruments.UI.AxisMode.Fixed;
                }
                else
                {
                    niAxis.Mode = NationalInstruments.UI.AxisMode.AutoScale;
                }
            }
        }

        /// <summary>
        /// Same mapping as the X axis mode, applied to every NI Y axis linked to the model axis.
        /// </summary>
        private void SyncYAxisMode(Axis axis)
        {
            foreach (var niAxis in _mapYAxes[axis])
            {
                if (axis.Mode == AxisMode.Fixed)
                {
                    niAxis.Mode = NationalInstruments.UI.AxisMode.Fixed;
                }
                else
                {
                    niAxis.Mode = NationalInstruments.UI.AxisMode.AutoScale;
                }
            }
        }

        private void ProcessPlotRemovedForLegendObject(Plot plot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Recomputed after each legend item is added, so the legend fits its current entries.
        /// </summary>
        private void SyncLegendSize(NationalInstruments.UI.WindowsForms.Legend niLegend)
        {
            niLegend.Size = niLegend.PreferredSize;
        }

        /// <summary>
        /// Each legend colour sync reads the colour from the legend's own Graph, not from TheGraph
        /// directly.
        /// </summary>
        private void SyncLegendBoarderColor(Legend vnLegend, NationalInstruments.UI.WindowsForms.Legend niLegend)
        {
            niLegend.Border = new FlatBorder { LineColor = vnLegend.Graph.BorderColor };
        }

        private void SyncLegendBackgroundColor(Legend vnLegend, NationalInstruments.UI.WindowsForms.Legend niLegend)
        {
            niLegend.BackColor = vnLegend.Graph.BackgroundColor;
        }

        private void SyncLegendTextColor(Legend vnLegend, NationalInstruments.UI.WindowsForms.Legend niLegend)
        {
            niLegend.ForeColor = vnLegend.Graph.TextColor;
        }

        /// <summary>
        /// Gives the shared graph a default axis pair and an empty plot, so it still draws axes and
        /// a plot area when the model has no plots. _scatterGraph must exist.
        /// </summary>
        private void StartUsingPlaceholders()
        {
            var xAxis = GenerateDefaultNiXAxis();
            var yAxis = GenerateDefaultNiYAxis();
            var plot = new ScatterPlot(xAxis, yAxis);

            _scatterGraph.XAxes.Add(xAxis);
            _scatterGraph.YAxes.Add(yAxis);
            _scatterGraph.Plots.Add(plot);

            _isUsingPlaceholders = true;
        }

        /// <summary>
        /// Removes placeholder plots and axes from the shared graph. Plots are cleared before the
        /// axes they reference.
        /// </summary>
        private void StopUsingPlaceholders()
        {
            _scatterGraph.Plots.Clear();
            _scatterGraph.XAxes.Clear();
            _scatterGraph.YAxes.Clear();

            _isUsingPlaceholders = false;
        }

        /// <summary>
        /// Only the right button opens a menu; other clicks are ignored here.
        /// </summary>
        private void ScatterGraphMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DisplayContextMenu(e);
            }
        }

        /// <summary>
        /// The mouse arguments are not used; the plot-area menu is always the one shown.
        /// </summary>
        private void DisplayContextMenu(MouseEventArgs e)
        {
            DisplayPlotAreaContextMenu();
        }

        /// <summary>
        /// A new Y axis menu object is created for each call, bound to the given model axis.
        /// </summary>
        private void DisplayYAxisContextMenu(Axis axis)
        {
            var yAxisMenu = new YAxisContextMenu(axis);
            yAxisMenu.Show(this);
        }

        private void DisplayPlotAreaContextMenu()
        {
            _contextMenu.Show(this);
        }



        /// <summary>
        /// Accepts either a data stream or a data stream property as a move, and refuses everything
        /// else. It is static so the same handler can serve graphs and legends.
        /// </summary>
        private static void ScatterGraphDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DataStream)) || e.Data.GetDataPresent(typeof(DataStreamProperty)))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// When both formats are present the property wins and the stream is ignored. If neither is
        /// present, nothing is raised.
        /// </summary>
        private void ScatterGraphDragDrop(object sender, DragEventArgs e)
        {
            var droppedItem = e.Data.GetData(typeof(DataStream));
            var droppedProp = e.Data.GetData(typeof(DataStreamProperty));
            if (droppedProp != null)
            {
                OnRequestAddDataStreamProperty((DataStreamProperty) droppedProp);
                return;
            }
            if (droppedItem == null) return;
            OnRequestAddDataStream((DataStream)droppedItem);
        }

        private void OnRequestSelectPlot(Plot plot)
        {
            if (RequestSelectPlot != null)
            {
                RequestSelectPlot(this, new SingleValueEventArgs<Plot>(plot));
            }
        }

        private void OnRequestAddDataStream(DataStream dataStream)
        {
            if (RequestAddDataStream != null)
            {
                RequestAddDataStream(this, new RequestAddDataStream(dataStream));
            }
        }

        private void OnRequestAddDataStreamProperty(DataStreamProperty dataStreamProperty)
        {
            if (RequestAddDataStreamProperty != null)
            {
                RequestAddDataStreamProperty(this, new SingleValueEventArgs<DataStreamProperty>(dataStreamProperty));
            }
        }

        private void OnRequestSlidePlot(Plot plot, double slideAmount)
        {
            if (RequestSlidePlot != null)
            {
                RequestSlidePlot(this, new DoubleValueEventArgs<Plot, double>(plot, slideAmount));
            }
        }

        public void AppendData(DateTime[] xValues, object[] yValues)
        {
        }

        /// <summary>
        /// Reacts only to SelectedDomainObject; other property names are ignored.
        /// </summary>
        private void ProgramPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedDomainObject":
                    SyncSelectedDomainObject();
                    break;
            }
        }

        /// <summary>
        /// Passes the requested plot on through this view's own RequestSelectPlot event.
        /// </summary>
        private void GvGraphRequestSelectPlot(object sender, SingleValueEventArgs<Plot> e)
        {
            OnRequestSelectPlot(e.Item);
        }

        private void SyncSelectedDomainObject()
        {
        }

        /// <summary>
        /// The two flags are set by SetupGraphs from the graph name and read by
        /// PlotTimedDataAppended to decide unit conversion.
        /// </summary>
        private bool _isAccelerationGraph;
        private bool _isAngularRateGraph;
        /// <summary>
        /// Shared graph of the combined and independently scaled layouts. It is null in individual
        /// mode and when a combined setup returns early, and several methods test it to tell which
        /// layout was built.
        /// </summary>
        private ScatterGraph _scatterGraph;
        /// <summary>
        /// Drag state, set by the plot-area mouse-down handler, used by mouse move and cleared by
        /// mouse up.
        /// </summary>
        private bool _isMovingPlot;
        private Point _plotMoveStartPosition;
        private ScatterPlot _plotBeingMoved;
        private Point _plotLastMovePosition;
        /// <summary>
        /// Set by StartUsingPlaceholders and cleared by StopUsingPlaceholders.
        /// </summary>
        private bool _isUsingPlaceholders;

        #region Context menu

        /// <summary>
        /// Kept as fields because SetupGraphs changes their visibility and check marks on every
        /// rebuild.
        /// </summary>
        private KryptonContextMenuItem _unitsOption; 
        private KryptonContextMenuItem _unitsMs2;
        private KryptonContextMenuItem _unitsG;
        private KryptonContextMenuItem _unitsDegsSec;
        private KryptonContextMenuItem _unitsRadsSec;

        /// <summary>
        /// The menu has a Plot Style submenu whose three items carry their layout mode in Tag for
        /// PlotLayoutModeClick, and a Displayed Units submenu. Displayed Units starts hidden and is
        /// shown by SetupGraphs only for acceleration or angular rate graphs.
        /// </summary>
        private void InitializeContextMenu()
        {
            var plotType = new KryptonContextMenuItem("Plot Style");
            var combined = new KryptonContextMenuItem("Combined") { Tag = Graph.GraphLayoutMode.Combined };
            combined.Click += PlotLayoutModeClick;
            var independentlyScaled = new KryptonContextMenuItem("Independently Scaled") { Tag = Graph.GraphLayoutMode.IndependentlyScaled };
            independentlyScaled.Click += PlotLayoutModeClick;
            var individual = new KryptonContextMenuItem("Individual Graphs") { Tag = Graph.GraphLayoutMode.Individual };
            individual.Click += PlotLayoutModeClick;

            _unitsOption = new KryptonContextMenuItem("Displayed Units") { Visible = false };
            _unitsMs2 = new KryptonContextMenuItem("m / s^2");
            _unitsG = new KryptonContextMenuItem("g");
            _unitsDegsSec = new KryptonContextMenuItem("degs / sec");
            _unitsRadsSec = new KryptonContextMenuItem("rads / sec");

            _unitsMs2.Click += UnitsMs2OnClick;
            _unitsG.Click += UnitsGOnClick;
            _unitsDegsSec.Click += UnitsDegsSecOnClick;
            _unitsRadsSec.Click += UnitsRadsSecOnClick;

            var subMenuElements = new KryptonContextMenuItems();
            subMenuElements.Items.AddRange(new KryptonContextMenuItemBase[] { _unitsMs2, _unitsG, _unitsDegsSec, _unitsRadsSec });

            _unitsOption.Items.Add(subMenuElements);

            var plotLayoutTypes = new KryptonContextMenuItems();
            plotLayoutTypes.Items.AddRange(new KryptonContextMenuItemBase[] { combined, independentlyScaled, individual });
            plotType.Items.Add(plotLayoutTypes);

            var graphingOptions = new KryptonContextMenuItem("Graphing Options...") { Enabled = false };

            var mainMenuElements = new KryptonContextMenuItems();
            mainMenuElements.Items.AddRange(new KryptonContextMenuItemBase[] { plotType, _unitsOption });

            _contextMenu.Items.AddRange(new KryptonContextMenuItemBase[]
            {
                mainMenuElements
            });
        }

        /// <summary>
        /// Acts only when the choice actually changes. The rebuild refreshes captions and check
        /// marks and replaces the NI plots, so points already drawn are discarded and later samples
        /// use the new unit.
        /// </summary>
        private void UnitsRadsSecOnClick(object sender, EventArgs eventArgs)
        {
            if (_isDegsSecUnitsUsed)
            {
                _isDegsSecUnitsUsed = false;
                SetupGraphs();
            }
        }

        /// <summary>
        /// Switching back to degs/sec follows the same rule: only an actual change triggers a
        /// rebuild.
        /// </summary>
        private void UnitsDegsSecOnClick(object sender, EventArgs eventArgs)
        {
            if (!_isDegsSecUnitsUsed)
            {
                _isDegsSecUnitsUsed = true;
                SetupGraphs();
            }
        }

        /// <summary>
        /// Selecting g clears the m/s^2 flag and rebuilds only if m/s^2 was in use.
        /// </summary>
        private void UnitsGOnClick(object sender, EventArgs eventArgs)
        {
            if (_isMs2UnitsUsed)
            {
                _isMs2UnitsUsed = false;
                SetupGraphs();
            }
        }

        /// <summary>
        /// Selecting m/s^2 sets the flag and rebuilds only if g was in use.
        /// </summary>
        private void UnitsMs2OnClick(object sender, EventArgs eventArgs)
        {
            if (!_isMs2UnitsUsed)
            {
                _isMs2UnitsUsed = true;
                SetupGraphs();
            }
        }

        /// <summary>
        /// The full rebuild path: discard the old controls and mappings, set the unit menu and
        /// conversion flags from the graph name, then build the controls for the current layout
        /// mode.
        /// </summary>
        private void SetupGraphs()
        {
            CleanUpPreviousGraphLayoutMode();

            // Acceleration is tested first, so a name containing both phrases is treated as
            // acceleration. In the matching branch the other unit pair is hidden, and the check
            // marks follow the stored flags.
            if (TheGraph != null && TheGraph.Name != null && TheGraph.Name.Contains("Acceleration"))
            {
                _unitsOption.Visible = true;

                _unitsMs2.Visible = true;
                _unitsG.Visible = true;

                _unitsDegsSec.Visible = false;
                _unitsRadsSec.Visible = false;

                _unitsMs2.Checked = _isMs2UnitsUsed;
                _unitsG.Checked = !_isMs2UnitsUsed;

                _isAccelerationGraph = true;
                _isAngularRateGraph = false;
            }
            else if (TheGraph != null && TheGraph.Name != null && TheGraph.Name.Contains("Angular Rate"))
            {
                _unitsOption.Visible = true;

                _unitsMs2.Visible = false;
                _unitsG.Visible = false;

                _unitsDegsSec.Visible = true;
                _unitsRadsSec.Visible = true;

                _unitsDegsSec.Checked = _isDegsSecUnitsUsed;
                _unitsRadsSec.Checked = !_isDegsSecUnitsUsed;

                _isAccelerationGraph = false;
                _isAngularRateGraph = true;
            }
            else if (_unitsOption != null)
            {
                _unitsOption.Visible = false;
            }

            // An unknown layout mode throws NotImplementedException after the old layout has
            // already been torn down.
            switch (TheGraph.LayoutMode)
            {
                case Graph.GraphLayoutMode.Combined:
                    SetupGraphsCombinedMode();
                    break;
                case Graph.GraphLayoutMode.IndependentlyScaled:
                    SetupGraphsIndependentlyScaledMode();
                    break;
                case Graph.GraphLayoutMode.Individual:
                    SetupGraphsIndividualMode();
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The shared graph is removed and disposed first. The data handlers are unhooked before
        /// _mapPlots is cleared, so the old model plots stop feeding disposed NI plots.
        /// </summary>
        private void CleanUpPreviousGraphLayoutMode()
        {
            UninitializeCommonScatterGraph();

            _mapXAxes.Clear();
            _mapYAxes.Clear(); 
            
            foreach (var plot in _mapPlots.Keys)
            {
                plot.TimedDataAppended -= PlotTimedDataAppended;
            }
            _mapPlots.Clear();

            _scatterGraphsForIndividualLayout.Clear();

            _mapLegend.Clear();
            _niLegendList.Clear();

            _scatterGraph = null;

            // The legends and individual graphs are disposed here, the shared graph in
            // UninitializeCommonScatterGraph.
            foreach (var control in Controls.Cast<Control>().ToList())
            {
                control.Dispose();
            }
            Controls.Clear();
        }

        /// <summary>
        /// Builds the shared graph from only the model's first X and first Y axis. Every plot is
        /// attached to that single pair. Nothing is built when either axis collection is empty.
        /// </summary>
        private void SetupGraphsCombinedMode()
        {
            if ((TheGraph.XAxes.Count == 0) || (TheGraph.YAxes.Count == 0)) return;

            Legend vnLegend;
            var niLegend = InitializeNiLegend(out vnLegend);
            _mapLegend.Add(vnLegend, niLegend);
            _niLegendList.Add(niLegend);
            // The legend stays hidden while the model has no plots.
            niLegend.Visible = TheGraph.Plots.Count != 0;
            // Added before the fill-docked graph; a WinForms child added earlier is in front, so
            // the legend stays visible over the plot area.
            Controls.Add(niLegend);

            _scatterGraph = InitializeCommonScatterGraph();
            Controls.Add(_scatterGraph);

            var vnAxis = TheGraph.XAxes[0];
            var niAxis = GenerateDefaultNiXAxis();
            _mapXAxes.Add(vnAxis, new List<XAxis>{ niAxis });
            niAxis.CaptionVisible = true;
            SyncXAxisName(vnAxis);
            SyncXAxisMode(vnAxis);
            // The X range is applied only when set; otherwise the NI axis keeps its default range.
            if (vnAxis.Range != null)
            {
                SyncXAxisRange(vnAxis);
            }
            _scatterGraph.XAxes.Add(niAxis);

            var vnAxis2 = TheGraph.YAxes[0];
            var niAxis2 = GenerateDefaultNiYAxis();
            _mapYAxes.Add(vnAxis2, new List<YAxis>{ niAxis2 });
            niAxis2.CaptionVisible = true;
            SyncYAxisName(vnAxis2);
            SyncYAxisMode(vnAxis2);
            // Unlike X, the Y range is synced unconditionally, so the first model Y axis must have
            // a non-null Range.
            SyncYAxisRange(vnAxis2);
            _scatterGraph.YAxes.Add(niAxis2);

            foreach (var vnPlot in TheGraph.Plots)
            {
                var niPlot = new ScatterPlot();
                niPlot.XAxis = niAxis;
                niPlot.YAxis = niAxis2;
                _mapPlots.Add(vnPlot, niPlot);
                SyncPlotColor(vnPlot);
                vnPlot.TimedDataAppended += PlotTimedDataAppended;

                _scatterGraph.Plots.Add(niPlot);

                // Legend entries show the model plot name beside the NI plot's line style.
                var legendItem = new LegendItem(niPlot, vnPlot.Name);
                niLegend.Items.Add(legendItem);
                SyncLegendSize(niLegend);
            }

            SyncGraphBackgroundColor();
            SyncGraphBorderColor();
            SyncGraphTextColor();
        }

        /// <summary>
        /// Only individual mode positions children by hand; the shared layouts rely on docking.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            if (TheGraph.LayoutMode == Graph.GraphLayoutMode.Individual)
            {
                if (_scatterGraphsForIndividualLayout.Count > 0)
                {
                    var graphHeight = ClientSize.Height;
                    // The width is split equally by integer division: 900 pixels across 3 graphs
                    // places them at x = 0, 300 and 600, each 300 wide and full height.
                    var div = ClientSize.Width / _scatterGraphsForIndividualLayout.Count;

                    for (var i = 0; i < _scatterGraphsForIndividualLayout.Count; i++)
                    {
                        _scatterGraphsForIndividualLayout[i].Location = new Point(div * i, 0);
                        _scatterGraphsForIndividualLayout[i].Size = new Size(div, graphHeight);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one shared graph with the first plot's X axis for all plots and a separate NI Y
        /// axis for each plot. Nothing is built when the model has no plots.
        /// </summary>
        private void SetupGraphsIndependentlyScaledMode()
        {
            if (TheGraph.Plots.Count == 0) return;

            Legend vnLegend;
            var niLegend = InitializeNiLegend(out vnLegend);
            _mapLegend.Add(vnLegend, niLegend);
            _niLegendList.Add(niLegend);
            Controls.Add(niLegend);

            _scatterGraph = InitializeCommonScatterGraph();
            Controls.Add(_scatterGraph);

            var vnXAxis = TheGraph.Plots[0].XAxis;

            var niXAxis = GenerateDefaultNiXAxis();
            _mapXAxes.Add(vnXAxis, new List<XAxis>{ niXAxis });
            SyncXAxisName(vnXAxis);
            SyncXAxisMode(vnXAxis);
            if (vnXAxis.Range != null)
            {
                SyncXAxisRange(vnXAxis);
            }
            _scatterGraph.XAxes.Add(niXAxis);

            // Fixed captions indexed by plot position. For graphs whose names start with Position
            // or Accuracy, a fourth plot would index past the three entries and throw
            // ArgumentOutOfRangeException.
            var positionYAxisLabels = new List<string> { "deg", "deg", "m" };
            var accuracyYAxisLabels = new List<string> { "m", "deg", "m / s" };

            for (var i = 0; i < TheGraph.Plots.Count; i++)
            {
                var vnPlot = TheGraph.Plots[i];

                var niYAxis = GenerateDefaultNiYAxis();

                var vnYAxis = vnPlot.YAxis;

                // Plots sharing one model Y axis each get their own NI axis appended to the same
                // list, so a later sync on that model axis updates all of them.
                if (!_mapYAxes.ContainsKey(vnYAxis))
                {
                    _mapYAxes.Add(vnYAxis, new List<YAxis> { niYAxis });                    
                }
                else
                {
                    _mapYAxes[vnYAxis].Add(niYAxis);
                }

                // Colouring each caption like its plot shows which Y axis belongs to which line.
                niYAxis.CaptionForeColor = TheGraph.Plots[i].Color;
                if (TheGraph.Name.StartsWith("Position") && TheGraph.LayoutMode != Graph.GraphLayoutMode.Combined)
                {
                    niYAxis.Caption = positionYAxisLabels[i];
                }
                else if (TheGraph.Name.StartsWith("Accuracy") && TheGraph.LayoutMode != Graph.GraphLayoutMode.Combined)
                {
                    niYAxis.Caption = accuracyYAxisLabels[i];
                }
                else
                {
                    SyncYAxisName(vnYAxis);
                }
                SyncYAxisMode(vnYAxis);
                SyncYAxisRange(vnYAxis);

                _scatterGraph.YAxes.Add(niYAxis);

                var niPlot = new ScatterPlot();
                niPlot.XAxis = niXAxis;
                niPlot.YAxis = niYAxis;
                _mapPlots.Add(vnPlot, niPlot);
                SyncPlotColor(vnPlot);

                vnPlot.TimedDataAppended += PlotTimedDataAppended;

                _scatterGraph.Plots.Add(niPlot);

                var legendItem = new LegendItem(niPlot, vnPlot.Name);
                niLegend.Items.Add(legendItem);
                SyncLegendSize(niLegend);
            }

            SyncGraphBackgroundColor();
            SyncGraphBorderColor();
            SyncGraphTextColor();

            // Places the legend inside the plot area now that the shared graph and its axes exist.
            ScatterGraphPlotAreaBoundsChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Creates one legend and one graph per plot, each with its own X and Y axis. The graphs
        /// get no position here; OnLayout divides the width among them.
        /// </summary>
        private void SetupGraphsIndividualMode()
        {
            // The constant holds the plain text "deg".
            const string DEG_UNICODE = "deg";

            var positionYAxisLabels = new List<string> { DEG_UNICODE, DEG_UNICODE, "m" };
            var accuracyYAxisLabels = new List<string> { "m", DEG_UNICODE, "m / s" };

            for (var i = 0; i < TheGraph.Plots.Count; i++)
            {
                Legend vnLegend;
                var niLegend = InitializeNiLegend(out vnLegend);
                _mapLegend.Add(vnLegend, niLegend);
                _niLegendList.Add(niLegend);
                Controls.Add(niLegend);

                var niGraph = InitializeCommonScatterGraph();

                var vnPlot = TheGraph.Plots[i];
                var vnXAxis = vnPlot.XAxis;

                var niXAxis = GenerateDefaultNiXAxis();
                if (!_mapXAxes.ContainsKey(vnXAxis))
                {
                    _mapXAxes.Add(vnXAxis, new List<XAxis> { niXAxis });
                }
                else
                {
                    _mapXAxes[vnXAxis].Add(niXAxis);
                }

                SyncXAxisName(vnXAxis);
                SyncXAxisMode(vnXAxis);
                if (vnXAxis.Range != null)
                {
                    SyncXAxisRange(vnXAxis);
                }
                niGraph.XAxes.Add(niXAxis);

                var niYAxis = GenerateDefaultNiYAxis();

                var vnYAxis = vnPlot.YAxis;

                if (!_mapYAxes.ContainsKey(vnYAxis))
                {
                    _mapYAxes.Add(vnYAxis, new List<YAxis> { niYAxis });
                }
                else
                {
                    _mapYAxes[vnYAxis].Add(niYAxis);
                }

                if (TheGraph.Name.StartsWith("Position") && TheGraph.LayoutMode != Graph.GraphLayoutMode.Combined)
                {
                    niYAxis.Caption = positionYAxisLabels[i];
                }
                else if (TheGraph.Name.StartsWith("Accuracy") && TheGraph.LayoutMode != Graph.GraphLayoutMode.Combined)
                {
                    niYAxis.Caption = accuracyYAxisLabels[i];
                }
                else
                {
                    SyncYAxisName(vnYAxis);
                }
                SyncYAxisMode(vnYAxis);
                SyncYAxisRange(vnYAxis);

                niGraph.YAxes.Add(niYAxis);

                var niPlot = new ScatterPlot();
                niPlot.XAxis = niXAxis;
                niPlot.YAxis = niYAxis;
                _mapPlots.Add(vnPlot, niPlot);
                SyncPlotColor(vnPlot);

                vnPlot.TimedDataAppended += PlotTimedDataAppended;

                niGraph.Plots.Add(niPlot);

                var legendItem = new LegendItem(niPlot, vnPlot.Name);
                niLegend.Items.Add(legendItem);
                SyncLegendSize(niLegend);

                // Added in the same pass as the legend, which keeps _niLegendList and this list
                // index-aligned for the legend placement code.
                _scatterGraphsForIndividualLayout.Add(niGraph);

                Controls.Add(niGraph);
            }

            SyncGraphBackgroundColor();
            SyncGraphBorderColor();
            SyncGraphTextColor();

            // Places every per-plot legend inside its own graph's plot area.
            ScatterGraphPlotAreaBoundsChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Only sets the model's LayoutMode. The rebuild follows when the model raises
        /// PropertyChanged for it and GraphPropertyChanged handles "LayoutMode".
        /// </summary>
        private void PlotLayoutModeClick(object sender, EventArgs e)
        {
            var owner = (KryptonContextMenuItem)sender;
            TheGraph.LayoutMode = (Graph.GraphLayoutMode)owner.Tag;
        }
        #endregion

        /// <summary>
        /// The finalizer path passes false, so the model event handlers are not detached; only the
        /// base cleanup runs.
        /// </summary>
        ~NiSimpleGraphView()
        {
            Dispose(false);
        }

        /// <summary>
        /// Hides Component.Dispose for callers using this type, and the class re-lists IDisposable
        /// so interface calls land here too. Both routes reach Dispose(true) and suppress
        /// finalization.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Detaching from the model means it no longer holds references to this view or calls
            // into disposed NI controls. The base call then disposes the child controls.
            if (disposing)
            {
                TheGraph.PropertyChanged -= GraphPropertyChanged;
                TheGraph.Plots.CollectionChanged -= PlotsCollectionChanged;
                TheGraph.XAxes.CollectionChanged -= GraphXAxesCollectionChanged;
                TheGraph.YAxes.CollectionChanged -= GraphYAxesCollectionChanged;
                foreach (var plot in _mapPlots.Keys)
                {
                    plot.TimedDataAppended -= PlotTimedDataAppended;
                }
            }
            base.Dispose(disposing);
        }
    }
}
