/*
 * Defines the condition keyed by Keys.PeriodInNamed. Its SourceType spans Period, Marker and
 * Signal, and IsMultiple is true. The Assign lambda adds each name from the Names argument to
 * method.Reference.Periods.Names.
 */
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class PeriodInNamed : MethodCondition
    {
        public PeriodInNamed()
            : base(
                Id: Keys.PeriodInNamed,
                Name: Strings.ConditionAndInNamedPeriod,
                SourceType: MethodModelType.Period | MethodModelType.Marker | MethodModelType.Signal,
                IsMultiple: true,
                Assign: (values, method) =>
                        {
                            var namesArg = values(Keys.Names);

                            if (namesArg == default(MethodArgument)) return;

                            // Unlike the Types.By calls elsewhere, names are passed one at a time.
                            // For example, Names ["A", "B"] makes two By calls, in list order. An
                            // empty list makes no calls.
                            foreach (var periodName in namesArg.Values)
                            {
                                method.Reference.Periods.Names.By(periodName);
                            }
                        })
        {
        }
    }

}
