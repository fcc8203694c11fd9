/*
 * Registers a marker condition that reads a threshold from "v1" and adds an epoch filter comparing
 * each epoch's Min attribute with LessThan.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerMinValueLessThan : MethodCondition
    {
        public MarkerMinValueLessThan() : base("1CF69EFC-567C-4E54-8B04-D6F017AED5FB", Strings.ConditionMinValueLessThan, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            // If "v1" is missing, the method is left untouched.
            if (argument != null)
            {
                // This is the strict form: with a threshold of 5, a Min of 5 fails LessThan, while
                // 4.9 meets it.
                method.Filter.Marker.Epochs.Add(new EpochBasedFilter(ValuesFilter.LessThan((double) Converters.Float(argument.Values[0])), EpochAttribute.Min));
            }
        }
    }
}
