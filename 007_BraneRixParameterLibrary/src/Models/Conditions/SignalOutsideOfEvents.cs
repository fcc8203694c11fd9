/*
 * Registers a signal condition that passes every "m1" value to the OutsideOf rule of the signal
 * filter's MarkerTypes.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class SignalOutsideOfEvents : MethodCondition
    {
        public SignalOutsideOfEvents() : base("3ED291C5-841D-4AF8-8AE7-59B2C3B94D56", Strings.ConditionSignalOutsideEvents, MethodModelType.Signal, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("m1");
            // If "m1" is absent, the signal filter is not changed. This is the only condition
            // shown that writes to Signal.MarkerTypes.
            if (argument != null)
            {
                method.Filter.Signal.MarkerTypes.OutsideOf(argument.Values);
            }
        }
    }
}
