// Stand-in for NationalInstruments.UI.FormatString: how an axis turns its tick values into label
// text. Own code written from its callers.
using System;
using System.Globalization;

namespace NationalInstruments.UI
{
    public sealed class FormatString
    {
        public FormatString(FormatStringMode mode, string format)
        {
            Mode = mode;
            Format = format;
        }

        internal FormatStringMode Mode { get; private set; }

        internal string Format { get; private set; }

        /// <summary>
        /// Formats a tick value; <paramref name="step"/> is the distance between ticks, used to hide
        /// the rounding noise of numeric ticks.
        /// </summary>
        internal string FormatValue(double value, double step)
        {
            if (Mode == FormatStringMode.DateTime)
            {
                DateTime time;
                if (DataConverter.TryToDateTime(value, out time))
                {
                    return time.ToString(string.IsNullOrEmpty(Format) ? "T" : Format, CultureInfo.CurrentCulture);
                }
                return value.ToString("G6", CultureInfo.CurrentCulture);
            }

            if (step > 0 && Math.Abs(value) < step * 1e-6)
            {
                value = 0;
            }
            return value.ToString(string.IsNullOrEmpty(Format) ? "G6" : Format, CultureInfo.CurrentCulture);
        }
    }
}
