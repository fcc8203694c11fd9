/*
 * Registers a marker condition that reads a threshold from "v1" and adds an epoch filter comparing
 * each epoch's Min attribute with GreaterOrEqual.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerMinValueAtLeast : MethodCondition
    {
        public MarkerMinValueAtLeast() : base("4DE4C2D2-68D4-49D5-B107-F0B78A813493", Strings.ConditionMinValueAtLeast, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            // If "v1" is missing, the method is left unchanged.
            if (argument != null)
            {
                // This is the inclusive form: with a threshold of 5, a Min of exactly 5 meets
                // GreaterOrEqual, and 4.9 does not.
                method.Filter.Marker.Epochs.Add(new EpochBasedFilter(ValuesFilter.GreaterOrEqual((double) Converters.Float(argument.Values[0])), EpochAttribute.Min));
            }
        }
    }
}
