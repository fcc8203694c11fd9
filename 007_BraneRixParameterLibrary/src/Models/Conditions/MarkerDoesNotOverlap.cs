/*
 * Marker condition that is not a reference condition. When applied, it reads argument "m1" and
 * adds all of that argument's values as a NotOverlapping marker filter; if the argument is absent,
 * the method is left unchanged.
 */
using System;
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Conditions
{
    public class MarkerDoesNotOverlap : MethodCondition
    {
        public MarkerDoesNotOverlap() : base("B3DEB553-4331-4B78-AA73-275A252519FD", Strings.ConditionDoesNotOverlap, MethodModelType.Marker, false, Apply)
        {
        }

        static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            var argument = getArgument("m1");
            if (argument == null)
            {
                return;
            }

            method.Filter.Marker.Conditions.NotOverlapping.By(argument.Values);
        }
    }
}
