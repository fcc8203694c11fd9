/*
 * Registers a signal condition that reads a threshold from "v1" and appends a GreaterOrEqual
 * comparison to the signal filter's value list.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class SignalValuesGreaterOrEqual : MethodCondition
    {
        public SignalValuesGreaterOrEqual() : base("33E80520-567A-40F8-9744-62DB4130060B", Strings.ConditionSignalValueEqualOrAbove, MethodModelType.Signal, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            // If "v1" is missing, nothing is appended. Only its first value is converted.
            if (argument != null)
            {
                double threshold = (double) Converters.Float(argument.Values[0]);
                // Each application adds one more entry. With a threshold of 3, a signal value of
                // exactly 3 meets GreaterOrEqual.
                method.Filter.Signal.Values.Add(ValuesFilter.GreaterOrEqual(threshold));
            }
        }
    }
}
