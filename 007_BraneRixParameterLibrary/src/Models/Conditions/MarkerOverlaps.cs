/*
 * Registers a marker condition that passes every value of "m1" as one list to the Overlapping rule
 * of the method's marker conditions.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerOverlaps : MethodCondition
    {
        public MarkerOverlaps() : base("EE4AE230-D9EA-45D6-AA46-FEE31B6BB093", Strings.ConditionOverlaps, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("m1");
            // If "m1" is missing, Overlapping is not touched.
            if (argument != null)
            {
                method.Filter.Marker.Conditions.Overlapping.By(argument.Values);
            }
        }
    }
}
