/*
 * Defines the marker condition keyed by Keys.MarkerIsNotNear. Its Assign lambda reads Stages,
 * Secondary and Within and calls Conditions.NotNear on method.Filter.Marker. The lookups, checks
 * and conversions are the same as in MarkerIsNear.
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
    public class MarkerIsNotNear : MethodCondition
    {
        public MarkerIsNotNear()
            : base(
                Id: Keys.MarkerIsNotNear,
                Name: Strings.ConditionIsNotNear,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                {
                    var stagesArg = values(Keys.Stages);
                    var secondsArg = values(Keys.Secondary);
                    var withinArg = values(Keys.Within);

                    // Stages, Secondary and Within must all be present. Missing any one returns
                    // without calling NotNear.
                    if (stagesArg == default(MethodArgument)
                        || secondsArg == default(MethodArgument)
                        || withinArg == default(MethodArgument)) return;

                    // Each number comes from the first entry of its argument. Secondary 1 and
                    // Within 4 become from: 1 and upTo: 4. Their order relative to each other is
                    // not checked here.
                    var seconds = (double)Converters.Float(secondsArg.Values[0]);
                    var within = (double)Converters.Float(withinArg.Values[0]);

                    // Same arguments as MarkerIsNear, with the result negated; BraneRix.ComponentModel.Period.LinkRelation.Any is
                    // fixed.
                    method.Filter.Marker.Conditions.NotNear(
                        filterDefs: stagesArg.Values,
                        relation: BraneRix.ComponentModel.Period.LinkRelation.Any,
                        from: seconds,
                        upTo: within);
                })
        {
        }
    }
}
