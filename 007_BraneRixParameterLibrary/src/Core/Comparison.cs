/*
 * Turns a comparison method name plus comma-separated numeric bounds into a predicate, either over
 * a raw double or over a number picked from an IEpoch by a selector. Bounds are parsed once, when
 * the predicate is built, and the returned lambda captures them, so later calls do no parsing.
 */
using System;
using System.Globalization;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.ParameterLibrary.Core
{
    internal static class Comparison
    {
        /// <summary>
        /// Splits on every comma and parses each piece with the invariant culture, so "1.5,3" gives
        /// {1.5, 3}. A piece that is not a number makes double.Parse throw, and a decimal comma
        /// would be read as a separator.
        /// </summary>
        private static double[] ValuesFromArgs(string args)
        {
            var stringArgs = args.Split(',');
            return stringArgs.Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }

        public const string GreaterThan = "GreaterThan";
        public const string GreaterOrEqual = "GreaterOrEqual";
        public const string LessThan = "LessThan";
        public const string LessOrEqual = "LessOrEqual";
        public const string GreaterThanToLessThan = "GreaterThanToLessThan";
        public const string GreaterThanToLessOrEqual = "GreaterThanToLessOrEqual";
        public const string GreaterOrEqualToLessThan = "GreaterOrEqualToLessThan";
        public const string GreaterOrEqualToLessOrEqual = "GreaterOrEqualToLessOrEqual";

        /// <summary>
        /// Single-bound methods read only values[0]; range methods read values[0] as the lower
        /// bound and values[1] as the upper bound. For example, GreaterThanToLessOrEqual with
        /// "1.5,3" accepts 3 but rejects 1.5. A range method given only one bound throws
        /// IndexOutOfRangeException when the predicate is first invoked, not here.
        /// </summary>
        internal static Func<double, bool> CreateCondition(string method, string args)
        {
            var values = ValuesFromArgs(args);
            switch (method)
            {
                case GreaterThan: return (x => x > values[0]);
                case GreaterOrEqual: return (x => x >= values[0]);
                case LessThan: return (x => x < values[0]);
                case LessOrEqual: return (x => x <= values[0]);
                case GreaterThanToLessThan: return (x => x > values[0] && x < values[1]);
                case GreaterThanToLessOrEqual: return (x => x > values[0] && x <= values[1]);
                case GreaterOrEqualToLessThan: return (x => x >= values[0] && x < values[1]);
                case GreaterOrEqualToLessOrEqual: return (x => x >= values[0] && x <= values[1]);
                // An unknown method name yields null rather than an exception.
                default: return null;
            }
        }

        /// <summary>
        /// Uses the same method mapping as CreateCondition, but compares each bound against
        /// valueSelectorDelegate(x), which range methods call twice per epoch.
        /// </summary>
        internal static Func<IEpoch, bool> CreateEpochCondition(Func<IEpoch, double> valueSelectorDelegate, string method, string args)
        {
            var values = ValuesFromArgs(args);
            switch (method)
            {
                case GreaterThan: return (x => valueSelectorDelegate(x) > values[0]);
                case GreaterOrEqual: return (x => valueSelectorDelegate(x) >= values[0]);
                case LessThan: return (x => valueSelectorDelegate(x) < values[0]);
                case LessOrEqual: return (x => valueSelectorDelegate(x) <= values[0]);
                case GreaterThanToLessThan: return (x => valueSelectorDelegate(x) > values[0] && valueSelectorDelegate(x) < values[1]);
                case GreaterThanToLessOrEqual: return (x => valueSelectorDelegate(x) > values[0] && valueSelectorDelegate(x) <= values[1]);
                case GreaterOrEqualToLessThan: return (x => valueSelectorDelegate(x) >= values[0] && valueSelectorDelegate(x) < values[1]);
                case GreaterOrEqualToLessOrEqual: return (x => valueSelectorDelegate(x) >= values[0] && valueSelectorDelegate(x) <= values[1]);
                default: return null;
            }
        }
    }
}
