/*
 * Defines the marker condition keyed by Keys.MarkerStartsIn. Its Assign lambda passes the Stages
 * list to method.Filter.Periods.Types.By. That is the same call PeriodOverlaps makes, not a call
 * on method.Filter.Marker.
 */
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class MarkerStartsIn : MethodCondition
    {
        public MarkerStartsIn()
            : base(
                Id: Keys.MarkerStartsIn,
                Name: Strings.ConditionStartsIn,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var stagesArg = values(Keys.Stages);

                            // If Stages is absent, the lambda returns and no period types are set.
                            if (stagesArg == default(MethodArgument)) return;

                            method.Filter.Periods.Types.By(stagesArg.Values);
                        })
        {
        }
    }

}
