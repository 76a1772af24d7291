// Stand-in for NationalInstruments.UI.ScatterPlot: one line of X/Y points in a graph, drawn against
// its own X and Y axes. Own code written from its callers.
using System;
using System.Drawing;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.UI
{
    /// <summary>
    /// Keeps the last <see cref="HistoryCapacity"/> points in a ring buffer. Points may be appended
    /// from any thread; the graph that shows the plot repaints on its own thread.
    /// </summary>
    public class ScatterPlot
    {
        internal const int HistoryCapacity = 10000;

        private readonly object _sync = new object();
        private double[] _xs;
        private double[] _ys;
        private int _start;
        private int _count;
        private XAxis _xAxis;
        private YAxis _yAxis;
        private Color _lineColor = Color.Red;

        public ScatterPlot()
        {
        }

        public ScatterPlot(XAxis xAxis, YAxis yAxis)
        {
            _xAxis = xAxis;
            _yAxis = yAxis;
        }

        public XAxis XAxis
        {
            get { return _xAxis; }
            set { _xAxis = value; Changed(); }
        }

        public YAxis YAxis
        {
            get { return _yAxis; }
            set { _yAxis = value; Changed(); }
        }

        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; Changed(); }
        }

        internal ScatterGraph Owner { get; set; }

        public void ClearData()
        {
            lock (_sync)
            {
                _start = 0;
                _count = 0;
            }
            Changed();
        }

        /// <summary>Appends the points (x[i], y[i]); the oldest points drop out beyond the history size.</summary>
        public void PlotXYAppend(double[] x, double[] y)
        {
            if (x == null) throw new ArgumentNullException("x");
            if (y == null) throw new ArgumentNullException("y");
            if (x.Length != y.Length) throw new ArgumentException("The X and Y arrays must have the same length.");

            lock (_sync)
            {
                if (_xs == null)
                {
                    _xs = new double[HistoryCapacity];
                    _ys = new double[HistoryCapacity];
                }
                for (var i = 0; i < x.Length; i++)
                {
                    var index = (_start + _count) % HistoryCapacity;
                    _xs[index] = x[i];
                    _ys[index] = y[i];
                    if (_count < HistoryCapacity)
                    {
                        _count++;
                    }
                    else
                    {
                        _start = (_start + 1) % HistoryCapacity;
                    }
                }
            }
            Changed();
        }

        /// <summary>Copies the points, oldest first.</summary>
        internal void GetData(out double[] xs, out double[] ys)
        {
            lock (_sync)
            {
                xs = new double[_count];
                ys = new double[_count];
                var firstPart = Math.Min(_count, HistoryCapacity - _start);
                if (firstPart > 0)
                {
                    Array.Copy(_xs, _start, xs, 0, firstPart);
                    Array.Copy(_ys, _start, ys, 0, firstPart);
                }
                if (_count > firstPart)
                {
                    Array.Copy(_xs, 0, xs, firstPart, _count - firstPart);
                    Array.Copy(_ys, 0, ys, firstPart, _count - firstPart);
                }
            }
        }

        private void Changed()
        {
            var owner = Owner;
            if (owner != null)
            {
                owner.RequestRepaint();
            }
        }
    }
}
