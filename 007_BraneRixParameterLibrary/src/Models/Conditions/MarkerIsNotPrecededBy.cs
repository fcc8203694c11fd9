/*
 * Registers a marker condition that reads marker list "m1" and time "s1". It adds a NotPrecededBy
 * rule with LinkRelation.Any to the method's marker conditions.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ComponentModel;
    using BraneRix.ParameterLibrary.Core;

    using System;

    public class MarkerIsNotPrecededBy : MethodCondition
    {
        public MarkerIsNotPrecededBy() : base("DC87999A-718C-40F3-A2F4-CA7C8D54AECD", Strings.ConditionIsNotPrecededBy, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("m1");
            MethodArgument argument2 = getArgument("s1");
            // If either argument is missing, no rule is added.
            if ((argument != null) && (argument2 != null))
            {
                // Only the first value of "s1" is used. Later values are ignored.
                double time = (double) Converters.Float(argument2.Values[0]);
                method.Filter.Marker.Conditions.NotPrecededBy(argument.Values, Period.LinkRelation.Any, time);
            }
        }
    }
}
