/*
 * Registers a marker condition that reads a numeric threshold from argument "v1" and appends an
 * epoch filter to the method's marker filter that compares each epoch's peak-to-peak value with
 * LessThan.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerDropLessThan : MethodCondition
    {
        public MarkerDropLessThan() : base("207EF343-C7D0-4621-AACF-A05B4331C6E7", Strings.ConditionDropLessThan, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            // If "v1" is absent, nothing is added. Each application adds one more filter, so
            // applying it twice leaves two entries in Epochs.
            if (argument != null)
            {
                double threshold = (double) Converters.Float(argument.Values[0]);
                method.Filter.Marker.Epochs.Add(new EpochBasedFilter(ValuesFilter.LessThan(threshold), EpochAttribute.PeakToPeak));
            }
        }
    }
}
