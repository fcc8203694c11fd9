/*
 * Registers a marker condition that reads a threshold from "v1" and adds an epoch filter comparing
 * each epoch's Min attribute with LessOrEqual.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerMinValueUpTo : MethodCondition
    {
        public MarkerMinValueUpTo() : base("CC9FAE35-8533-4469-8804-BD5DD9D515A6", Strings.ConditionMinValueUpTo, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            // A missing "v1" means nothing is added.
            if (argument != null)
            {
                // This is the inclusive form of MarkerMinValueLessThan: with a threshold of 5, a
                // Min of exactly 5 meets LessOrEqual.
                method.Filter.Marker.Epochs.Add(new EpochBasedFilter(ValuesFilter.LessOrEqual((double) Converters.Float(argument.Values[0])), EpochAttribute.Min));
            }
        }
    }
}
