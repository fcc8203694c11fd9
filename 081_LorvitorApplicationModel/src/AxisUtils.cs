/*
 * Converts values to and from a unit scaled by 1000 raised to a Magnitude's integer value, picks
 * the Magnitude that suits a value, and gives the prefix text for it. ScaleValueDown and
 * ScaleValueUp undo each other for the same Magnitude, so a value scaled down for display can be
 * scaled back up.
 */
using System;

namespace Lorvitor.ApplicationModel
{
    public class AxisUtils
    {
        /// <summary>
        /// Multiplies by 1000^n, where n is the enum's integer value. With n = 1, 2.5 becomes 2500;
        /// a negative n divides instead.
        /// </summary>
        public static double ScaleValueUp(double value, Magnitude scaleUnit)
        {
            return value*Math.Pow(1000, (int) scaleUnit);
        }

        /// <summary>
        /// Uses the absolute value and returns None below 1e-17. Otherwise it steps n down while
        /// the value is under 1000^n, then up while it is over 1000^(n+1), keeping n within -4..4.
        /// Because the upper test is strict, a value of exactly 1000^(n+1) stays at n.
        /// </summary>
        public static Magnitude CalculateScaleType(double value)
        {
            value = Math.Abs(value);
            var magnitude = Magnitude.None;

            if (Math.Abs(value) < 1e-17)
                return magnitude;

            var limit = Math.Pow(1000, (int) magnitude);
            while (value < limit)
                if ((int) magnitude > -4)
                {
                    magnitude = (Magnitude) ((int) magnitude - 1);
                    limit = Math.Pow(1000, (int) magnitude);
                }
                else
                    break;

            while (value > limit*1000)
                if ((int) magnitude < 4)
                {
                    magnitude = (Magnitude) ((int) magnitude + 1);
                    limit = Math.Pow(1000, (int) magnitude);
                }
                else
                    break;

            return magnitude;
        }

        public static double ScaleValueDown(double value, Magnitude scaleUnit)
        {
            return value/Math.Pow(1000, (int) scaleUnit);
        }

        /// <summary>
        /// Values not listed reach the default and, like None, give an empty string.
        /// </summary>
        public static string MagnitudeToString(Magnitude magnitude)
        {
            switch (magnitude)
            {
                case Magnitude.Giga:
                    return "G";
                case Magnitude.Kilo:
                    return "k";
                case Magnitude.Mega:
                    return "M";
                case Magnitude.Micro:
                    return "µ";
                case Magnitude.Milli:
                    return "m";
                case Magnitude.Nano:
                    return "n";
                case Magnitude.Pico:
                    return "p";
                case Magnitude.Tera:
                    return "T";
                case Magnitude.None:
                    return "";
                default:
                    return string.Empty;
            }
        }
    }
}
