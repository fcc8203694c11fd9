/*
 * Registers a marker condition that needs a marker list "m1" and a time "s1". It adds a FollowedBy
 * rule, with LinkRelation.Any, to the method's marker conditions.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ComponentModel;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerIsFollowedBy : MethodCondition
    {
        public MarkerIsFollowedBy() : base("BCB502B1-6877-46E7-87A3-3F92315349A1", Strings.ConditionIsFollowedBy, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("m1");
            MethodArgument argument2 = getArgument("s1");
            // Both arguments must be present. If either one is missing, nothing is added.
            if ((argument != null) && (argument2 != null))
            {
                // Only the first "s1" value becomes the time. Its extra values are dropped.
                double followingTime = (double) Converters.Float(argument2.Values[0]);
                method.Filter.Marker.Conditions.FollowedBy(argument.Values, Period.LinkRelation.Any, followingTime);
            }
        }
    }
}
