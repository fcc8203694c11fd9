/*
 * Defines the signal condition keyed by Keys.SignalWithinEvents. Its Assign lambda passes the
 * Stages list to method.Filter.Signal.MarkerTypes.By. SignalOutsideOfEvents uses OutsideOf on the
 * same member instead.
 */
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class SignalWithinEvents : MethodCondition
    {
        public SignalWithinEvents()
            : base(
                Id: Keys.SignalWithinEvents,
                Name: Strings.ConditionSignalWithinEvents,
                SourceType: MethodModelType.Signal,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var stagesArg = values(Keys.Stages);

                            // Without a Stages argument, the lambda returns and no marker types
                            // are set.
                            if (stagesArg == default(MethodArgument)) return;

                            method.Filter.Signal.MarkerTypes.By(stagesArg.Values);
                        })
        {
        }
    }

}
