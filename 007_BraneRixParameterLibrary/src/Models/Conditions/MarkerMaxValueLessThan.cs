/*
 * Registers a marker condition that reads a threshold from "v1" and adds an epoch filter comparing
 * each epoch's Max attribute with LessThan.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerMaxValueLessThan : MethodCondition
    {
        public MarkerMaxValueLessThan() : base("E7EBDEF9-5B0C-4F04-83A2-2B606ED92F45", Strings.ConditionMaxValueLessThan, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            // If "v1" is absent, no filter is added.
            if (argument != null)
            {
                // This is the strict form: with a threshold of 10, a Max of 10 fails LessThan,
                // while a Max of 9.9 meets it.
                method.Filter.Marker.Epochs.Add(new EpochBasedFilter(ValuesFilter.LessThan((double) Converters.Float(argument.Values[0])), EpochAttribute.Max));
            }
        }
    }
}
