/*
 * Registers a marker condition that reads a threshold from "v1" and adds an epoch filter that
 * compares peak-to-peak values with LessOrEqual.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerDropUpTo : MethodCondition
    {
        public MarkerDropUpTo() : base("6BC74DF4-137F-4F3D-A974-28F75C99133D", Strings.ConditionDropUpTo, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            if (argument != null)
            {
                double threshold = (double) Converters.Float(argument.Values[0]);
                // This is the inclusive form of MarkerDropLessThan. With a threshold of 100, a
                // peak-to-peak of exactly 100 meets LessOrEqual but not LessThan.
                method.Filter.Marker.Epochs.Add(new EpochBasedFilter(ValuesFilter.LessOrEqual(threshold), EpochAttribute.PeakToPeak));
            }
        }
    }
}
