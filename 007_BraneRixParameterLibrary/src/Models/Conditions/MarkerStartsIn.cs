/*
 * Registers a marker condition that passes every "m1" value to the period type rule of the
 * method's filter, Filter.Periods.Types.By. This is the same call that PeriodOverlaps makes.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerStartsIn : MethodCondition
    {
        public MarkerStartsIn() : base("6D91774D-EE0E-424E-A153-9EDBA99D56B7", Strings.ConditionStartsIn, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("m1");
            // If "m1" is missing, the period types are left unchanged.
            if (argument != null)
            {
                method.Filter.Periods.Types.By(argument.Values);
            }
        }
    }
}
