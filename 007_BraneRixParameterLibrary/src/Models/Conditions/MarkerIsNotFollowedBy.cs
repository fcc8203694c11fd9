/*
 * Registers a marker condition that reads marker list "m1" and time "s1", then adds a
 * NotFollowedBy rule with LinkRelation.Any to the method's marker conditions. It mirrors
 * MarkerIsFollowedBy.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ComponentModel;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerIsNotFollowedBy : MethodCondition
    {
        public MarkerIsNotFollowedBy() : base("49207615-2F2E-4057-8419-AA5D40C3D8E0", Strings.ConditionIsNotFollowedBy, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("m1");
            MethodArgument argument2 = getArgument("s1");
            // If either "m1" or "s1" is missing, the method is left unchanged.
            if ((argument != null) && (argument2 != null))
            {
                // Only the first value of "s1" is converted to the time.
                double followingTime = (double) Converters.Float(argument2.Values[0]);
                method.Filter.Marker.Conditions.NotFollowedBy(argument.Values, Period.LinkRelation.Any, followingTime);
            }
        }
    }
}
