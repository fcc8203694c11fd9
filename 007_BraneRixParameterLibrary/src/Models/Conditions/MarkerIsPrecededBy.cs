/*
 * Registers a marker condition that reads marker list "m1" and time "s1". It adds a PrecededBy
 * rule with LinkRelation.Any to the method's marker conditions.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ComponentModel;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerIsPrecededBy : MethodCondition
    {
        public MarkerIsPrecededBy() : base("78B61BCA-F9F2-4779-A814-ACCF00E30602", Strings.ConditionIsPrecededBy, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("m1");
            MethodArgument argument2 = getArgument("s1");
            // Both arguments must be present. Otherwise the method is not changed.
            if ((argument != null) && (argument2 != null))
            {
                // The time is taken from the first "s1" value only.
                double time = (double) Converters.Float(argument2.Values[0]);
                method.Filter.Marker.Conditions.PrecededBy(argument.Values, Period.LinkRelation.Any, time);
            }
        }
    }
}
