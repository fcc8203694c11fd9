/*
 * Marker condition that reads argument "v1" and parses its first value with Converters.Float. It
 * then adds a GreaterOrEqual epoch filter on peak-to-peak with that value. Text such as "50,"
 * parses as 50, unparsable text becomes 0.0, and an absent argument changes nothing.
 */
using System;
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Conditions
{
    public class MarkerDropAtLeast : MethodCondition
    {
        public MarkerDropAtLeast() : 
            base("FE116EFA-6B66-49D5-A7CF-A4D991E05D9D", Strings.ConditionDropAtLeast, MethodModelType.Marker, false, Apply)
        {
        }

        static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            var argument = getArgument("v1");
            if (argument == null)
            {
                return;
            }

            var value = (double)Converters.Float(argument.Values[0]);

            method.Filter.Marker.Epochs
                .Add(new EpochBasedFilter(ValuesFilter.GreaterOrEqual(value), EpochAttribute.PeakToPeak));
        }
    }
}
