/*
 * Registers a condition for the combined Signal, Marker and Period model types. It passes every
 * "m1" value to Reference.Periods.Types.By, so it writes to the method's Reference rather than its
 * Filter.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class PeriodInEvents : MethodCondition
    {
        public PeriodInEvents() : base("7137309E-4B6B-4E75-AFAD-C4526C52D9E5", Strings.ConditionAndInEventsPeriod, MethodModelType.Signal | MethodModelType.Marker | MethodModelType.Period, true, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("m1");
            // If "m1" is missing, the reference periods are not touched.
            if (argument != null)
            {
                method.Reference.Periods.Types.By(argument.Values);
            }
        }
    }
}
