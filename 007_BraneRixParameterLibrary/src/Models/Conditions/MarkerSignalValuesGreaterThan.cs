/*
 * Registers a marker condition that pairs the signal group named by the first value of "s1" with a
 * GreaterThan comparison against the threshold in "v1". It adds that pair to the marker filter's
 * signal conditions.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ComponentModel;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerSignalValuesGreaterThan : MethodCondition
    {
        public MarkerSignalValuesGreaterThan() : base("550AD016-A1CA-473B-942D-7230D8410C4E", Strings.ConditionMarkerSignalValueAbove, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            if (argument != null)
            {
                MethodArgument argument2 = getArgument("s1");
                // Both lookups must succeed. If "v1" is missing, "s1" is never requested.
                if (argument2 != null)
                {
                    double threshold = (double) Converters.Float(argument.Values[0]);
                    string str = argument2.Values[0];
                    // This is the strict form: with a threshold of 20, a signal value of 20 fails
                    // GreaterThan but meets the GreaterOrEqual used by
                    // MarkerSignalValuesGreaterOrEqual.
                    method.Filter.Marker.SignalConditions.Add(SignalLocation.FromGroup(str), ValuesFilter.GreaterThan(threshold));
                }
            }
        }
    }
}
