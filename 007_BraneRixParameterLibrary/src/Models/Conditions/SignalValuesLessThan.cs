/*
 * Signal condition that keeps only the signal values strictly below a bound the user gives. Its
 * identifier, label, model type and Apply callback are passed to MethodCondition.
 */
using System;
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Conditions
{
    public class SignalValuesLessThan : MethodCondition
    {
        public SignalValuesLessThan() : base(
            "B36FEF80-829B-49BE-8919-664246CD543A", 
            Strings.ConditionSignalValueBelow,
            MethodModelType.Signal, 
            false,
            Apply)
        {
            
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            // With no "v1" argument, nothing is filtered. Otherwise the first value becomes the
            // exclusive bound, so a value equal to it is dropped.
            var lessThanArg = getArgument("v1");
            if (lessThanArg == null)
                return;
            var lessThan = Converters.Float(lessThanArg.Values[0]);
            method.Filter.Signal.Values.Add(ValuesFilter.LessThan((double) lessThan));
        }
    }
}
