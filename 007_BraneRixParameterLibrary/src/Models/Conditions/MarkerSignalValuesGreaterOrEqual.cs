/*
 * Registers a marker condition that pairs a signal group from "s1" with a GreaterOrEqual
 * comparison against the threshold in "v1". It adds that pair to the marker filter's signal
 * conditions.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ComponentModel;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerSignalValuesGreaterOrEqual : MethodCondition
    {
        public MarkerSignalValuesGreaterOrEqual() : base("199803D3-0EBF-44BA-B7A2-4F20DB884789", Strings.ConditionMarkerSignalValueEqualOrAbove, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            if (argument != null)
            {
                MethodArgument argument2 = getArgument("s1");
                // "s1" is only looked up after "v1" has been found. If either is missing, nothing
                // is added.
                if (argument2 != null)
                {
                    double threshold = (double) Converters.Float(argument.Values[0]);
                    string str = argument2.Values[0];
                    // Only the first value of each argument is used. The group name goes through
                    // SignalLocation.FromGroup, and the threshold goes through Converters.Float.
                    method.Filter.Marker.SignalConditions.Add(SignalLocation.FromGroup(str), ValuesFilter.GreaterOrEqual(threshold));
                }
            }
        }
    }
}
