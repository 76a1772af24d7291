// Stand-in for NationalInstruments.UI.Range: the minimum and maximum of an axis. Own code written
// from its callers.
namespace NationalInstruments.UI
{
    public sealed class Range
    {
        public Range(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public double Minimum { get; private set; }

        public double Maximum { get; private set; }

        public double Interval
        {
            get { return Maximum - Minimum; }
        }
    }
}
