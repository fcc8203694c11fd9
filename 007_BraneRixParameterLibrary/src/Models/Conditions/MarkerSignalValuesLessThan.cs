/*
 * Registers a marker condition that pairs the signal group from the first "s1" value with a
 * LessThan comparison against the threshold in "v1". It adds that pair to the marker filter's
 * signal conditions.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ComponentModel;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerSignalValuesLessThan : MethodCondition
    {
        public MarkerSignalValuesLessThan() : base("56262179-A96B-4A39-940C-44B1A3EF2303", Strings.ConditionMarkerSignalValueBelow, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            if (argument != null)
            {
                MethodArgument argument2 = getArgument("s1");
                // Nothing is added unless both arguments are found, and "s1" is read only after
                // "v1".
                if (argument2 != null)
                {
                    double threshold = (double) Converters.Float(argument.Values[0]);
                    string str = argument2.Values[0];
                    // This is the strict form: with a threshold of 20, a signal value of 20 fails
                    // LessThan, while 19.9 meets it.
                    method.Filter.Marker.SignalConditions.Add(SignalLocation.FromGroup(str), ValuesFilter.LessThan(threshold));
                }
            }
        }
    }
}
