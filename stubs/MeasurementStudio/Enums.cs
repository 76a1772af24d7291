// Stand-in for NationalInstruments.UI (the graph library's option enums): axis modes, grid line
// styles, label format modes and caption / legend placements. Own code written from its callers.
namespace NationalInstruments.UI
{
    public enum AxisMode
    {
        /// <summary>The axis keeps the range it is given.</summary>
        Fixed,
        /// <summary>The axis range follows the data of the plots that use the axis.</summary>
        AutoScale
    }

    public enum LineStyle
    {
        Solid,
        Dash
    }

    public enum FormatStringMode
    {
        /// <summary>Values are shown as numbers.</summary>
        Numeric,
        /// <summary>Values are DateTime values encoded by DataConverter and shown with a date-time format.</summary>
        DateTime
    }

    /// <summary>Where an X axis shows its caption.</summary>
    public enum XAxisPosition
    {
        /// <summary>Below the axis labels, centred between the range ends.</summary>
        MinMaxCenter
    }

    /// <summary>Where a graph shows its caption.</summary>
    public enum CaptionPosition
    {
        Top,
        Left
    }

    public enum LegendItemLayoutMode
    {
        Vertical,
        Horizontal
    }
}
