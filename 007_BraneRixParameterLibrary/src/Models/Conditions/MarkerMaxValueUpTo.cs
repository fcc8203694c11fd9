/*
 * Registers a marker condition that reads a threshold from "v1" and adds an epoch filter comparing
 * each epoch's Max attribute with LessOrEqual.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerMaxValueUpTo : MethodCondition
    {
        public MarkerMaxValueUpTo() : base("394C2146-6FA3-403B-9506-32DF18A5989B", Strings.ConditionMaxValueUpTo, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            // A missing "v1" leaves the method unchanged.
            if (argument != null)
            {
                // This is the inclusive form of MarkerMaxValueLessThan: with a threshold of 10, a
                // Max of exactly 10 meets LessOrEqual.
                method.Filter.Marker.Epochs.Add(new EpochBasedFilter(ValuesFilter.LessOrEqual((double) Converters.Float(argument.Values[0])), EpochAttribute.Max));
            }
        }
    }
}
