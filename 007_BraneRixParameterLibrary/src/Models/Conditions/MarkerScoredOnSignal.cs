/*
 * Registers a marker condition that takes the first value of "s1" and sets it as the group name of
 * the marker filter's location.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerScoredOnSignal : MethodCondition
    {
        public MarkerScoredOnSignal() : base("B2C0C5E4-0EB2-4AA7-95D4-F730948B0FFE", Strings.ConditionOnSignal, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("s1");
            if (argument != null)
            {
                // The value is assigned as a string with no conversion. Applying the condition
                // again overwrites the earlier group name instead of adding to it.
                method.Filter.Marker.Location.GroupName = argument.Values[0];
            }
        }
    }
}
