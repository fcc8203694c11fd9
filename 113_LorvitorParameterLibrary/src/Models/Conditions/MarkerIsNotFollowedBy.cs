/*
 * Defines the marker condition keyed by Keys.MarkerIsNotFollowedBy. Its Assign lambda reads Stages
 * and Secondary and calls Conditions.NotFollowedBy on method.Filter.Marker. The argument handling
 * matches MarkerIsFollowedBy; only the called method differs.
 */
using System.Linq;
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class MarkerIsNotFollowedBy : MethodCondition
    {
        public MarkerIsNotFollowedBy()
            : base(
                Id: Keys.MarkerIsNotFollowedBy,
                Name: Strings.ConditionIsNotFollowedBy,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var stagesArg = values(Keys.Stages);
                            var secondsArg = values(Keys.Secondary);

                            // The condition is skipped entirely unless both Stages and Secondary
                            // are present. A partial pair adds nothing.
                            if (stagesArg == default(MethodArgument) || secondsArg == default(MethodArgument)) return;

                            // Only the first Secondary entry is converted. A value converting to 3
                            // passes seconds: 3 alongside the full stage list.
                            var seconds = (double)Converters.Float(secondsArg.Values[0]);

                            // BraneRix.ComponentModel.Period.LinkRelation.Any is fixed for this negated check, the same as in
                            // MarkerIsFollowedBy.
                            method.Filter.Marker.Conditions.NotFollowedBy(
                                filterDefs: stagesArg.Values,
                                relation: BraneRix.ComponentModel.Period.LinkRelation.Any,
                                seconds: seconds);
                        })
        {
        }
    }

}
