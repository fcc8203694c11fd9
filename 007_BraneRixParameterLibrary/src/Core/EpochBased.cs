using System;
using System.Text.RegularExpressions;
using BraneRix.ComponentModel;

namespace BraneRix.ParameterLibrary.Core
{
    /// <summary>
    /// Represents the epoch-based concept in PowerHawk's parameter language.
    /// This is an utility class which provides the filter definitions
    /// that can operate on epoch statistics.
    /// </summary>
    public class EpochBased
    {
        private SignalBasedFilter _filter;

        /// <summary>
        /// Initializes an instance of the EpochBased class with the SignalBasedFilter which facilitates the parameter language
        /// for this concept.
        /// </summary>
        /// <param name="filter">SignalBasedFilter instance.</param>
        public EpochBased(SignalBasedFilter filter)
        {
            // Only stored; the static members shown do not use it.
            _filter = filter;
        }

        /// <summary>
        /// Gets the definition that specifies the maximum value of a certain epoch attributes.
        /// </summary>
        /// <param name="attribute">The epoch attribute.</param>
        /// <returns>The definition that can produce the maximum value of an epoch attribute.</returns>
        public static string MaximumOf(Method attribute)
        {
            // Uses the enum name, so MaximumOf(Method.PeakToPeak) gives "Max(PeakToPeak)".
            return string.Format("Max({0})", attribute);
        }

        /// <summary>
        /// Gets the definition that specifies the minimum value of a certain epoch attributes.
        /// </summary>
        /// <param name="attribute">The epoch attribute.</param>
        /// <returns>The definition that can produce the minimum value of an epoch attribute.</returns>
        public static string MinimumOf(Method attribute)
        {
            return string.Format("Min({0})", attribute);
        }

        /// <summary>
        /// Gets the definition that specifies the average value of a certain epoch attributes.
        /// </summary>
        /// <param name="attribute">The epoch attribute.</param>
        /// <returns>The definition that can produce the average value of an epoch attribute.</returns>
        public static string AverageOf(Method attribute)
        {
            return string.Format("Average({0})", attribute);
        }

        internal static bool Matches(string definition)
        {
            // This is a prefix test with an optional dot, so any definition starting with "Epoch"
            // passes, including bare "Epoch".
            return Regex.IsMatch(definition, string.Format("^{0}\\.?", "Epoch"));
        }

        internal static object InvokeMethod(string definition, IEpochStatistics compressed)
        {
            // Bare "Epoch" yields the statistics object itself.
            if (definition == "Epoch") return compressed;

            // Expects "Epoch.Name(Arg)", for example "Epoch.Max(Average)". That calls Max on the
            // statistics with a selector for each epoch's Average.
            var reg = string.Format("{0}\\.(?<methodName>[^\\(]+)\\((?<args>[^\\)]+)\\)", "Epoch");
            var match = Regex.Match(definition, reg);

            if (match.Success)
            {
                var attribute = new MethodAndParameters(match.Groups["methodName"].Value);
                Func<IEpoch, double> selector = null;

                // The argument must be a Method name or Enum.Parse throws.
                switch ((Method)Enum.Parse(typeof(Method), match.Groups["args"].Value))
                {
                    case Method.Average: selector = (x => x.Average); break;
                    case Method.Max: selector = (x => x.Max); break;
                    case Method.Min: selector = (x => x.Min); break;
                    case Method.PeakToPeak: selector = (x => x.PeakToPeak); break;
                    default: break;
                }

                // The selector is the only parameter, so the target method must take exactly one
                // delegate argument.
                attribute.Parameters.Add(selector);

                return Invoker.InvokeMethod(compressed, attribute);
            }

            // Null when the text does not fit the Epoch.Name(Arg) pattern.
            return null;
        }
        
        /// <summary>
        /// Denote a certain attribute of an epoch statistics.
        /// </summary>
        public enum Method
        {
            Average,
            Max,
            Min,
            PeakToPeak
        }
    }
}
