/*
 * Defines the signal condition keyed by Keys.SignalOutsideOfEvents. Its Assign lambda passes the
 * Stages list to method.Filter.Signal.MarkerTypes.OutsideOf. It is the exclusion counterpart of
 * SignalWithinEvents.
 */
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class SignalOutsideOfEvents : MethodCondition
    {
        public SignalOutsideOfEvents()
            : base(
                Id: Keys.SignalOutsideOfEvents,
                Name: Strings.ConditionSignalOutsideEvents,
                SourceType: MethodModelType.Signal,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var stagesArg = values(Keys.Stages);

                            // If Stages is absent, the lambda returns and no marker types are
                            // excluded.
                            if (stagesArg == default(MethodArgument)) return;

                            method.Filter.Signal.MarkerTypes.OutsideOf(stagesArg.Values);
                        })
        {
        }
    }

}
