/*
 * Defines the marker condition keyed by Keys.MarkerIsNear. Its Assign lambda collects three
 * arguments (Stages, Secondary and Within) and calls Conditions.Near on method.Filter.Marker. The
 * two numbers become the from and upTo bounds.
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
    public class MarkerIsNear : MethodCondition
    {
        public MarkerIsNear()
            : base(
                Id: Keys.MarkerIsNear,
                Name: Strings.ConditionIsNear,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                {
                    var stagesArg = values(Keys.Stages);
                    var secondsArg = values(Keys.Secondary);
                    var withinArg = values(Keys.Within);

                    // All three arguments are required. If any one lookup yields
                    // default(MethodArgument), the lambda returns and adds nothing.
                    if (stagesArg == default(MethodArgument)
                        || secondsArg == default(MethodArgument)
                        || withinArg == default(MethodArgument)) return;

                    // Secondary maps to from and Within maps to upTo, each taken from the first
                    // entry. Secondary 2 and Within 10 give Near(from: 2, upTo: 10). The code does
                    // not check that from stays below upTo.
                    var seconds = (double)Converters.Float(secondsArg.Values[0]);
                    var within = (double)Converters.Float(withinArg.Values[0]);

                    // BraneRix.ComponentModel.Period.LinkRelation.Any is fixed; stage values are passed as a whole list.
                    method.Filter.Marker.Conditions.Near(
                        filterDefs: stagesArg.Values,
                        relation: BraneRix.ComponentModel.Period.LinkRelation.Any,
                        from: seconds,
                        upTo: within);
                })
        {
        }
    }

}
