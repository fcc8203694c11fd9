/*
 * Defines the signal condition keyed by Keys.SignalValuesLessOrEqual. Its Assign lambda adds an
 * inclusive upper bound from the Value argument to method.Filter.Signal.Values. If Value is
 * absent, nothing is added.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class SignalValuesLessOrEqual : MethodCondition
    {
        public SignalValuesLessOrEqual()
            : base(
                Id: Keys.SignalValuesLessOrEqual,
                Name: Strings.ConditionSignalValueUpTo,
                SourceType: MethodModelType.Signal,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var maxValueArg = values(Keys.Value);

                            if (maxValueArg == default(MethodArgument)) return;

                            // Only the first Value entry is read. A Value converting to 10 adds
                            // LessOrEqual(10), so exactly 10 still passes.
                            var maxValue = (double)Converters.Float(maxValueArg.Values[0]);

                            method.Filter.Signal.Values.Add(ValuesFilter.LessOrEqual(maxValue));
                        })
        {
        }
    }

}
