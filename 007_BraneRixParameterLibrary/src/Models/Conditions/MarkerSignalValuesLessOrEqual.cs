/*
 * Registers a marker condition that pairs the signal group from the first "s1" value with a
 * LessOrEqual comparison against the threshold in "v1". It adds that pair to the marker filter's
 * signal conditions.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ComponentModel;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerSignalValuesLessOrEqual : MethodCondition
    {
        public MarkerSignalValuesLessOrEqual() : base("50D0C74D-CAA5-487D-BB82-AECB0CDA5A23", Strings.ConditionMarkerSignalValueUpTo, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            if (argument != null)
            {
                MethodArgument argument2 = getArgument("s1");
                // The condition is added only when both "v1" and "s1" are present.
                if (argument2 != null)
                {
                    double threshold = (double) Converters.Float(argument.Values[0]);
                    string str = argument2.Values[0];
                    // This is the inclusive form: with a threshold of 20, a signal value of
                    // exactly 20 meets LessOrEqual but would fail the LessThan of
                    // MarkerSignalValuesLessThan.
                    method.Filter.Marker.SignalConditions.Add(SignalLocation.FromGroup(str), ValuesFilter.LessOrEqual(threshold));
                }
            }
        }
    }
}
