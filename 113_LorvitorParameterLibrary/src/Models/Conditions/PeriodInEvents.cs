/*
 * Defines the condition keyed by Keys.PeriodInEvents. Its SourceType combines the Period, Marker
 * and Signal flags, and IsMultiple is true. The Assign lambda writes the Stages list into
 * method.Reference rather than method.Filter.
 */
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class PeriodInEvents : MethodCondition
    {
        public PeriodInEvents()
            : base(
                Id: Keys.PeriodInEvents,
                Name: Strings.ConditionAndInEventsPeriod,
                SourceType: MethodModelType.Period | MethodModelType.Marker | MethodModelType.Signal,
                IsMultiple: true,
                Assign: (values, method) =>
                        {
                            var stagesArg = values(Keys.Stages);

                            if (stagesArg == default(MethodArgument)) return;

                            // The whole Stages list goes to Reference.Periods.Types.By in one
                            // call. A missing Stages argument returned before this point.
                            method.Reference.Periods.Types.By(stagesArg.Values);
                        })
        {
        }
    }

}
