/*
 * Defines the signal condition keyed by Keys.SignalValuesLessThan. Its Assign lambda adds a strict
 * upper bound from the Value argument to method.Filter.Signal.Values. If Value is absent, nothing
 * is added.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class SignalValuesLessThan : MethodCondition
    {
        public SignalValuesLessThan()
            : base(
                Id: Keys.SignalValuesLessThan,
                Name: Strings.ConditionSignalValueBelow,
                SourceType: MethodModelType.Signal,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var maxValueArg = values(Keys.Value);

                            if (maxValueArg == default(MethodArgument)) return;

                            // The bound comes from Values[0]. A Value converting to 10 adds
                            // LessThan(10), so 9.9 passes and 10 is rejected.
                            var maxValue = (double)Converters.Float(maxValueArg.Values[0]);

                            method.Filter.Signal.Values.Add(ValuesFilter.LessThan(maxValue));
                        })
        {
        }
    }

}
