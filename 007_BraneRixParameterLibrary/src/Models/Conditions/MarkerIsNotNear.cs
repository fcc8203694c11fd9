/*
 * Registers a marker condition that reads marker list "m1" and two times, "s1" and "s2". It adds a
 * NotNear rule with LinkRelation.Any to the method's marker conditions, mirroring MarkerIsNear.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ComponentModel;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerIsNotNear : MethodCondition
    {
        public MarkerIsNotNear() : base("6C206A68-A54C-4BFD-B1F5-8BD678A066F7", Strings.ConditionIsNotNear, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("m1");
            MethodArgument argument2 = getArgument("s1");
            MethodArgument argument3 = getArgument("s2");
            // Nothing is added unless all three arguments are found.
            if (((argument != null) && (argument2 != null)) && (argument3 != null))
            {
                double followingTime = (double) Converters.Float(argument2.Values[0]);
                double deltaTime = (double) Converters.Float(argument3.Values[0]);
                // The first "s1" value is passed as followingTime and the first "s2" value as
                // deltaTime, in the same order that MarkerIsNear uses.
                method.Filter.Marker.Conditions.NotNear(argument.Values, Period.LinkRelation.Any, followingTime, deltaTime);
            }
        }
    }
}
