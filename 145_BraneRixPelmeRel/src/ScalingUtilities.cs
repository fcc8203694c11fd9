// Written from its callers: the scale of the pressure and titration rows. A value range
// widened by a margin (a fraction of its span), and axis ticks at given values as fractions of the row's height from the top.
using System.Collections.Generic;
using System.Globalization;
using BraneRix.UI.Core;

namespace BraneRix.PelmeRel
{
    internal static class ScalingUtilities
    {
        public static (double low, double high) AdjustLowHighScale(double min, double max, double margin)
        {
            double span = max - min;
            if (span <= 0) span = System.Math.Abs(max) > 0 ? System.Math.Abs(max) : 1;
            return (min - span * margin, max + span * margin);
        }

        public static List<(string, double)> GetAxisTicksForValues(ValueAxis axis, IEnumerable<double> values)
        {
            var ticks = new List<(string, double)>();
            if (axis.Height <= 0) return ticks;
            foreach (var value in values)
                ticks.Add((value.ToString("G3", CultureInfo.CurrentCulture), axis.ValueToPixel(value) / axis.Height));
            return ticks;
        }
    }
}
