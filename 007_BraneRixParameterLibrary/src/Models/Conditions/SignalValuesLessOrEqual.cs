/*
 * Signal condition that keeps only the signal values at or below a bound the user gives. Its
 * identifier, label, model type and Apply callback are passed to MethodCondition.
 */
using System;
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Conditions
{
    public class SignalValuesLessOrEqual : MethodCondition
    {
        public SignalValuesLessOrEqual() : base(
               "B61FDEEF-EA41-4B5B-B5B0-4F48132AFDEF", 
            Strings.ConditionSignalValueUpTo, 
                      MethodModelType.Signal, 
             false,
            Apply)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            // With no "v1" argument, the condition adds no filter. Otherwise only the argument's
            // first value is read as the inclusive bound.
            var lessThanArg = getArgument("v1");
            if (lessThanArg == null)
                return;
            var upTo = Converters.Float(lessThanArg.Values[0]);
            method.Filter.Signal.Values.Add(ValuesFilter.LessOrEqual((double)upTo));
        }
    }
}
