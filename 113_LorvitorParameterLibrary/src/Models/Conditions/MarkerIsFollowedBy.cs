/*
 * Defines the marker condition keyed by Keys.MarkerIsFollowedBy. Its Assign lambda needs both a
 * Stages list and a Secondary number, then calls Conditions.FollowedBy on method.Filter.Marker.
 * The whole stage list is passed with a single seconds value.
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
    public class MarkerIsFollowedBy : MethodCondition
    {
        public MarkerIsFollowedBy()
            : base(
                Id: Keys.MarkerIsFollowedBy,
                Name: Strings.ConditionIsFollowedBy,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var stagesArg = values(Keys.Stages);
                            var secondsArg = values(Keys.Secondary);

                            // Both lookups run first, and the condition applies only when neither
                            // result equals default(MethodArgument). If either is missing,
                            // FollowedBy is not called at all.
                            if (stagesArg == default(MethodArgument) || secondsArg == default(MethodArgument)) return;

                            // The Secondary argument is read as seconds from its first entry only.
                            // A Secondary converting to 5 passes seconds: 5.
                            var seconds = (double)Converters.Float(secondsArg.Values[0]);

                            // BraneRix.ComponentModel.Period.LinkRelation.Any is fixed here, so the caller cannot choose a
                            // different relation.
                            method.Filter.Marker.Conditions.FollowedBy(
                                filterDefs: stagesArg.Values,
                                relation: BraneRix.ComponentModel.Period.LinkRelation.Any,
                                seconds: seconds);
                        })
        {
        }
    }

}
