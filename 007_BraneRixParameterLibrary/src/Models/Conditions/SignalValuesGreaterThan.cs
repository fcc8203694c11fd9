/*
 * Registers a signal condition that reads a threshold from "v1" and appends a GreaterThan
 * comparison to the signal filter's value list.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class SignalValuesGreaterThan : MethodCondition
    {
        public SignalValuesGreaterThan() : base("1C7B68EB-3810-45A5-ADFC-166385420AEB", Strings.ConditionSignalValueAbove, MethodModelType.Signal, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            // If "v1" is absent, the value list is untouched. Only the first value is read.
            if (argument != null)
            {
                double threshold = (double) Converters.Float(argument.Values[0]);
                // This is the strict form: with a threshold of 3, a value of 3 fails GreaterThan,
                // while 3.1 meets it.
                method.Filter.Signal.Values.Add(ValuesFilter.GreaterThan(threshold));
            }
        }
    }
}
