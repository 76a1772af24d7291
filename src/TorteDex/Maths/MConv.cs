/*
 * Two static conversions: kelvin to Celsius by subtracting 273.15, and degrees to radians by
 * multiplying by pi/180.
 */
using System;

namespace TorteDex.Maths
{
    /// <summary>
    /// Unit conversions.
    /// </summary>
    public static class MConv
    {
        public static double KelvinToCelsius(double kelvin)
        {
            return kelvin - 273.15;
        }

        public static double DegsToRads(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
