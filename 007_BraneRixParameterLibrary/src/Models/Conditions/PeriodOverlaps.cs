/*
 * Registers a period condition that passes every value of "m1" to Filter.Periods.Types.By, as a
 * single list.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class PeriodOverlaps : MethodCondition
    {
        public PeriodOverlaps() : base("2377CD64-632F-4343-B462-074373D85C73", Strings.ConditionPeriodOverlaps, MethodModelType.Period, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("m1");
            // If "m1" is missing, the period type rule is left unchanged.
            if (argument != null)
            {
                method.Filter.Periods.Types.By(argument.Values);
            }
        }
    }
}
