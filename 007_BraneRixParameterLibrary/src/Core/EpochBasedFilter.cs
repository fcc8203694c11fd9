using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BraneRix.ComponentModel;

namespace BraneRix.ParameterLibrary.Core
{
    /// <summary>
    /// Represents the Epoch:X:Y:Z concept in PowerHawk's parameter language.
    /// This filter type facilitate the filtering operation based on the
    /// predefined attributes of epoch statistics.
    /// </summary>
    public class EpochBasedFilter : IFilterDef
    {
        internal ValuesFilter Filter { get; private set; }
        internal EpochAttribute Attribute { get; private set; }

        /// <summary>
        /// Initializes an instance of the EpochBasedFilter with a specified ValuesFilter instance
        /// and the characteristics of the epoch statsistics.
        /// </summary>
        /// <param name="filter">A specified ValuesFilter instance which denotes the filtering criteria.</param>
        /// <param name="attribute">The epoch attribute, it can be Min, Max, Average or PeakToPeak.</param>
        public EpochBasedFilter(ValuesFilter filter,
                                EpochAttribute attribute)
        {
            Filter = filter;
            Attribute = attribute;
        }

        /// <summary>
        /// Consumes the definition match by match, so "Epoch:Min:GreaterThan(2),
        /// Epoch:Max:LessThan(9)" gives two conditions, in order. Text between matches is skipped.
        /// </summary>
        internal static Func<IEpoch, bool>[] ConditionsFromDefinition(string definition)
        {
            var conditions = new List<Func<IEpoch, bool>>();

            while (true)
            {
                var reg = string.Format("{0}:(?<attribute>\\w+):(?<method>\\w+)\\((?<value>[^\\(]+)\\)", "Epoch");
                var match = Regex.Match(definition, reg);
                if (!match.Success) break;

                // An attribute name outside EpochAttribute makes Enum.Parse throw.
                var attribute = (EpochAttribute)Enum.Parse(typeof(EpochAttribute), match.Groups["attribute"].Value);
                var method = match.Groups["method"].Value;
                var value = match.Groups["value"].Value;

                // An unknown comparison method adds a null entry rather than failing here.
                conditions.Add(Comparison.CreateEpochCondition(CreateSelector(attribute), method, value));
                // Continues after the current match so that the same condition is not found again.
                definition = definition.Substring(match.Index + match.Length);
            }

            return conditions.ToArray();
        }

        private static Func<IEpoch, double> CreateSelector(EpochAttribute attribute)
        {
            switch (attribute)
            {
                case EpochAttribute.Min: return (x => x.Min);
                case EpochAttribute.Max: return (x => x.Max);
                case EpochAttribute.Average: return (x => x.Average);
                case EpochAttribute.PeakToPeak: return (x => x.PeakToPeak);
                default: return null;
            }
        }

        string IFilterDef.AsFilterDefinition()
        {
            // Writes the same Epoch:Attribute:Method(Value) shape that ConditionsFromDefinition
            // reads back.
            return string.Format("{0}:{1}:{2}({3})", "Epoch", Attribute.ToString(), Filter.MethodPart, Filter.ValuePart);
        }
    }
}
