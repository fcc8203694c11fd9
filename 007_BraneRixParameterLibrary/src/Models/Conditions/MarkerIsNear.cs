/*
 * Registers a marker condition that needs three arguments: marker list "m1" and two times, "s1"
 * and "s2". It adds a Near rule with LinkRelation.Any to the method's marker conditions.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ComponentModel;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerIsNear : MethodCondition
    {
        public MarkerIsNear() : base("1E8127CB-EC3A-4202-8384-1372464A5C85", Strings.ConditionIsNear, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("m1");
            MethodArgument argument2 = getArgument("s1");
            MethodArgument argument3 = getArgument("s2");
            // All three arguments must be present. If any one is missing, no rule is added.
            if (((argument != null) && (argument2 != null)) && (argument3 != null))
            {
                double followingTime = (double) Converters.Float(argument2.Values[0]);
                double deltaTime = (double) Converters.Float(argument3.Values[0]);
                // The argument order matters here: the first "s1" value is passed as followingTime
                // and the first "s2" value as deltaTime. Swapping the argument keys would swap
                // these roles.
                method.Filter.Marker.Conditions.Near(argument.Values, Period.LinkRelation.Any, followingTime, deltaTime);
            }
        }
    }
}
