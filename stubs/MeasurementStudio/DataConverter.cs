// Stand-in for NationalInstruments (root namespace): the value converter that turns sample values
// (numbers, DateTime time stamps) into the doubles a graph plots. Own code written from its callers.
using System;
using System.Globalization;

namespace NationalInstruments
{
    /// <summary>
    /// Converts values between types. A DateTime becomes a double as an OLE Automation date (days since
    /// 1899-12-30); the graph's date-time labels read the same encoding back.
    /// </summary>
    public static class DataConverter
    {
        public static T Convert<T>(object value)
        {
            if (value is T)
            {
                return (T)value;
            }
            if (value is DateTime && typeof(T) == typeof(double))
            {
                return (T)(object)FromDateTime((DateTime)value);
            }
            return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        internal static double FromDateTime(DateTime value)
        {
            return value.ToOADate();
        }

        /// <summary>
        /// Returns false when the value lies outside the dates the encoding can hold.
        /// </summary>
        internal static bool TryToDateTime(double value, out DateTime result)
        {
            result = DateTime.MinValue;
            if (double.IsNaN(value) || value <= -657435.0 || value >= 2958466.0)
            {
                return false;
            }
            result = DateTime.FromOADate(value);
            return true;
        }
    }
}
