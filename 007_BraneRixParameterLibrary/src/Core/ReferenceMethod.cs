/*
 * Represents one statistic as a method name plus its kind (period, epoch or signal), optional
 * arguments, and two BaseFilter objects for the filter and the reference. ToString builds the
 * definition as "stats", then the reference, then the filter, then a kind-specific method part.
 * The Period, Epoch and Signal builders prefix the name differently, and all of them append the
 * same argument list. Clear resets both filters but leaves the name and arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ParameterLibrary.Core
{
    public class ReferenceMethod
    {
        public enum MethodType
        {
            Period,
            Epoch,
            Signal
        }

        /// <summary>
        /// Null until SetArguments is called; null and empty both render no parentheses.
        /// </summary>
        private string[] _args;

        public ReferenceMethod(string name, MethodType type)
        {
            Name = name;
            Type = type;
            Filter = new BaseFilter();
            Reference = new BaseFilter();
        }


        private string Name { get; set; }
        private MethodType Type { get; set; }

        /// <summary>
        /// Each call replaces the previous arguments. If any argument cannot be converted, an
        /// exception is thrown before the assignment below, so the previous arguments stay in
        /// place.
        /// </summary>
        public void SetArguments(params object[] args)
        {
            List<string> values = new List<string>();

            foreach (var value in args.Select(arg => FilterArgument.StringFromValue(arg)))
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("Argument type not supported");
                }

                values.Add(value);
            }

            _args = values.ToArray();
        }

        private string ArgsPart
        {
            get
            {
                if (_args == null || _args.Length == 0) return string.Empty;

                return string.Format("({0})", string.Join(", ", _args));
            }
        }

        /// <summary>
        /// The reference text comes before the filter text in the output.
        /// </summary>
        public override string ToString()
        {
            var reference = Reference.ToString();
            var filter = Filter.ToString();

            // AsReference is appended whenever either text is non-empty, even if the reference
            // itself is empty: reference "" and filter "F" give "stats.AsReference()F.<method>".
            // With both empty, the output is "stats.<method>".
            if (filter.Length + reference.Length > 0)
            {
                reference += string.Format(".{0}()", "AsReference");
            }

            var method = string.Empty;

            switch (Type)
            {
                case MethodType.Period:
                    method = PeriodMethod();
                    break;
                case MethodType.Epoch:
                    method = EpochMethod();
                    break;
                case MethodType.Signal:
                    method = SignalMethod();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return string.Format("{0}{1}{2}.{3}", "stats", reference, filter, method);
        }

        public BaseFilter Filter { get; private set; }

        public BaseFilter Reference { get; private set; }
        
        public void Clear()
        {
            Filter.Clear();
            Reference.Clear();
        }

        #region Definition Builders

        private string SignalMethod()
        {
            return string.Format("{0}{1}", Name, ArgsPart);
        }

        /// <summary>
        /// Produces "Epoch.&lt;name&gt;" followed by any arguments.
        /// </summary>
        private string EpochMethod()
        {
            return string.Format("{0}.{1}{2}", "Epoch", Name, ArgsPart);
        }

        private string PeriodMethod()
        {
            // Trimmed is added only when the filter is a marker filter whose marker trims at
            // boundaries, giving for example "Periods.Trimmed.Count".
            var trimmed = Filter.Type == BaseFilter.FilterType.MarkerFilter && Filter.Marker.TrimAtBoundaries ? string.Format(".{0}", "Trimmed") : string.Empty;

            return string.Format("{0}{1}.{2}{3}", "Periods", trimmed, Name, ArgsPart);
        }

        #endregion
    }
}
