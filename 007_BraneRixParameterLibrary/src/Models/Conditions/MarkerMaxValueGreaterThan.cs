/*
 * Registers a marker condition that reads a threshold from "v1" and adds an epoch filter comparing
 * each epoch's Max attribute with GreaterThan.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerMaxValueGreaterThan : MethodCondition
    {
        public MarkerMaxValueGreaterThan() : base("32D1A033-9905-4F2B-8751-6951C2560951", Strings.ConditionMaxValueGreaterThan, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            // If "v1" is absent, the method is untouched.
            if (argument != null)
            {
                // This is the strict form: with a threshold of 10, a Max of 10 does not meet
                // GreaterThan, but 10.5 does.
                method.Filter.Marker.Epochs.Add(new EpochBasedFilter(ValuesFilter.GreaterThan((double) Converters.Float(argument.Values[0])), EpochAttribute.Max));
            }
        }
    }
}
