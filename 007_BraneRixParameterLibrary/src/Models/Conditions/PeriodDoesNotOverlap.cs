/*
 * Registers a period condition that passes every value of "m1" to Filter.Periods.Types.OutsideOf.
 * This is the counterpart of the By call made by PeriodOverlaps.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class PeriodDoesNotOverlap : MethodCondition
    {
        public PeriodDoesNotOverlap() : base("098EA8FA-2AAC-4912-B5B9-D7AE1952204F", Strings.ConditionDoesNotOverlap, MethodModelType.Period, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("m1");
            // If "m1" is absent, nothing is changed.
            if (argument != null)
            {
                method.Filter.Periods.Types.OutsideOf(argument.Values);
            }
        }
    }
}
