// Stand-in for NationalInstruments.UI.LegendItem: one entry of a legend, the plot it stands for and
// its text. Own code written from its callers.
namespace NationalInstruments.UI
{
    public class LegendItem
    {
        public LegendItem(ScatterPlot source, string text)
        {
            Source = source;
            Text = text;
        }

        internal ScatterPlot Source { get; private set; }

        internal string Text { get; private set; }
    }
}
