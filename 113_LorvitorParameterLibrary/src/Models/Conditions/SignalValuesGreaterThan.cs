/*
 * Defines the signal condition keyed by Keys.SignalValuesGreaterThan. Its Assign lambda adds a
 * strict lower bound from the Value argument to method.Filter.Signal.Values. If Value is absent,
 * nothing is added.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class SignalValuesGreaterThan : MethodCondition
    {
        public SignalValuesGreaterThan()
            : base(
                Id: Keys.SignalValuesGreaterThan,
                Name: Strings.ConditionSignalValueAbove,
                SourceType: MethodModelType.Signal,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var maxValueArg = values(Keys.Value);

                            if (maxValueArg == default(MethodArgument)) return;

                            // The bound is Values[0] converted to double. A Value converting to 10
                            // adds GreaterThan(10), which rejects exactly 10 and passes 10.1.
                            var maxValue = (double)Converters.Float(maxValueArg.Values[0]);

                            method.Filter.Signal.Values.Add(ValuesFilter.GreaterThan(maxValue));
                        })
        {
        }
    }

}
