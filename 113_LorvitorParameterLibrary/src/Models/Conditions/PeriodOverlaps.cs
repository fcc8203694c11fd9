/*
 * Defines the period condition keyed by Keys.PeriodOverlaps. Its Assign lambda passes the Stages
 * list to method.Filter.Periods.Types.By, which keeps periods of the listed types.
 */
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class PeriodOverlaps : MethodCondition
    {
        public PeriodOverlaps()
            : base(
                Id: Keys.PeriodOverlaps,
                Name: Strings.ConditionPeriodOverlaps,
                SourceType: MethodModelType.Period,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var stagesArg = values(Keys.Stages);

                            // A missing Stages argument returns early, so no type filter is added.
                            if (stagesArg == default(MethodArgument)) return;

                            method.Filter.Periods.Types.By(stagesArg.Values);
                        })
        {
        }
    }

}
