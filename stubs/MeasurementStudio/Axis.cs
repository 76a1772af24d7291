// Stand-in for the axes of NationalInstruments.UI (XAxis, YAxis, their major divisions and custom
// divisions): the range, scaling mode, caption, labels and grid of a graph axis. Own code written
// from its callers; ScatterGraph lays out and paints them.
using System.Drawing;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.UI
{
    /// <summary>
    /// What the X and Y axes share. An axis belongs to at most one graph, which repaints when the axis
    /// changes.
    /// </summary>
    public abstract class Axis
    {
        private string _caption = string.Empty;
        private bool _captionVisible = true;
        private Range _range = new Range(0, 10);
        private AxisMode _mode = AxisMode.AutoScale;

        protected Axis()
        {
            MajorDivisions = new AxisDivisions(this);
        }

        public AxisDivisions MajorDivisions { get; private set; }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value ?? string.Empty; Changed(); }
        }

        public bool CaptionVisible
        {
            get { return _captionVisible; }
            set { _captionVisible = value; Changed(); }
        }

        /// <summary>
        /// The shown range. In AutoScale mode the graph replaces it with the range of the data whenever
        /// it paints and there is data.
        /// </summary>
        public Range Range
        {
            get { return _range; }
            set { _range = value ?? new Range(0, 10); Changed(); }
        }

        public AxisMode Mode
        {
            get { return _mode; }
            set { _mode = value; Changed(); }
        }

        internal ScatterGraph Owner { get; set; }

        /// <summary>Size of the axis band at the last paint: label width by plot-area length, or the reverse.</summary>
        internal Size LastSize { get; set; }

        internal virtual Color CaptionColor
        {
            get { return Color.Empty; }
        }

        internal virtual bool ShowEndLabels
        {
            get { return false; }
        }

        /// <summary>Sets the range without asking for a repaint (used by auto-scaling while painting).</summary>
        internal void SetRangeQuietly(Range range)
        {
            _range = range;
        }

        internal void Changed()
        {
            var owner = Owner;
            if (owner != null)
            {
                owner.RequestRepaint();
            }
        }
    }

    public class XAxis : Axis
    {
        private XAxisPosition _captionPosition = XAxisPosition.MinMaxCenter;

        public XAxisPosition CaptionPosition
        {
            get { return _captionPosition; }
            set { _captionPosition = value; Changed(); }
        }
    }

    public class YAxis : Axis
    {
        private bool _endLabelsAlwaysVisible = true;
        private Color _captionForeColor = Color.Empty;

        /// <summary>When set, the range ends are labelled even where no tick falls on them.</summary>
        public bool EndLabelsAlwaysVisible
        {
            get { return _endLabelsAlwaysVisible; }
            set { _endLabelsAlwaysVisible = value; Changed(); }
        }

        /// <summary>The caption colour; Color.Empty uses the graph's ForeColor.</summary>
        public Color CaptionForeColor
        {
            get { return _captionForeColor; }
            set { _captionForeColor = value; Changed(); }
        }

        internal override Color CaptionColor
        {
            get { return _captionForeColor; }
        }

        internal override bool ShowEndLabels
        {
            get { return _endLabelsAlwaysVisible; }
        }

        /// <summary>
        /// The size of the axis at the last paint: the width of its label band and the height of the
        /// plot area it spans.
        /// </summary>
        public Size GetSize()
        {
            return LastSize;
        }
    }

    /// <summary>The labels and grid lines at an axis's major divisions.</summary>
    public class AxisDivisions
    {
        private readonly Axis _axis;
        private FormatString _labelFormat = new FormatString(FormatStringMode.Numeric, null);
        private bool _gridVisible;
        private LineStyle _gridLineStyle = LineStyle.Solid;
        private Color _gridColor = Color.Gray;

        internal AxisDivisions(Axis axis)
        {
            _axis = axis;
        }

        public FormatString LabelFormat
        {
            get { return _labelFormat; }
            set { _labelFormat = value ?? new FormatString(FormatStringMode.Numeric, null); _axis.Changed(); }
        }

        public bool GridVisible
        {
            get { return _gridVisible; }
            set { _gridVisible = value; _axis.Changed(); }
        }

        public LineStyle GridLineStyle
        {
            get { return _gridLineStyle; }
            set { _gridLineStyle = value; _axis.Changed(); }
        }

        public Color GridColor
        {
            get { return _gridColor; }
            set { _gridColor = value; _axis.Changed(); }
        }
    }

    /// <summary>A labelled division at a chosen value of an axis.</summary>
    public class AxisCustomDivision
    {
        public AxisCustomDivision(double value, string text)
        {
            Value = value;
            Text = text;
            TickVisible = true;
            GridColor = Color.Gray;
        }

        internal double Value { get; private set; }

        internal string Text { get; private set; }

        public bool TickVisible { get; set; }

        public bool GridVisible { get; set; }

        public LineStyle GridLineStyle { get; set; }

        public Color GridColor { get; set; }
    }
}
