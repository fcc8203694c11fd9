/*
 * Defines the marker condition keyed by Keys.MarkerEndsIn. Its Assign lambda hands the full Stages
 * list to method.Filter.Marker.Conditions.EndingIn.By. No numeric conversion takes place.
 */
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class MarkerEndsIn : MethodCondition
    {
        public MarkerEndsIn()
            : base(
                Id: Keys.MarkerEndsIn,
                Name: Strings.ConditionEndsIn,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var stagesArg = values(Keys.Stages);

                            // Without a Stages argument the lambda returns and no ending
                            // constraint is added.
                            if (stagesArg == default(MethodArgument)) return;

                            method.Filter.Marker.Conditions.EndingIn.By(stagesArg.Values);
                        })
        {
        }
    }

}
