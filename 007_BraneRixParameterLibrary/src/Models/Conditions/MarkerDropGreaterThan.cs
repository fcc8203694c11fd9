/*
 * Registers a marker condition whose Apply step reads a numeric threshold from argument "v1" and
 * adds an epoch filter to the method's marker filter that compares each epoch's peak-to-peak value
 * with GreaterThan.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerDropGreaterThan : MethodCondition
    {
        public MarkerDropGreaterThan() : base("02F72AC3-B059-480A-97D3-F2152F99D0D7", Strings.ConditionDropGreaterThan, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            // When "v1" is missing, the method is left unchanged. Only the first value is
            // converted, and any further values are ignored.
            if (argument != null)
            {
                double threshold = (double) Converters.Float(argument.Values[0]);
                method.Filter.Marker.Epochs.Add(new EpochBasedFilter(ValuesFilter.GreaterThan(threshold), EpochAttribute.PeakToPeak));
            }
        }
    }
}
