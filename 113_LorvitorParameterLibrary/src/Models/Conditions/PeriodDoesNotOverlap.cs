/*
 * Defines the period condition keyed by Keys.PeriodDoesNotOverlap. Its Assign lambda passes the
 * Stages list to method.Filter.Periods.Types.OutsideOf. It is the exclusion counterpart of the By
 * call in PeriodOverlaps.
 */
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class PeriodDoesNotOverlap : MethodCondition
    {
        public PeriodDoesNotOverlap()
            : base(
                Id: Keys.PeriodDoesNotOverlap,
                Name: Strings.ConditionDoesNotOverlap,
                SourceType: MethodModelType.Period,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var stagesArg = values(Keys.Stages);

                            // Without a Stages argument, nothing is excluded and method is left
                            // unchanged.
                            if (stagesArg == default(MethodArgument)) return;

                            method.Filter.Periods.Types.OutsideOf(stagesArg.Values);
                        })
        {
        }
    }

}
