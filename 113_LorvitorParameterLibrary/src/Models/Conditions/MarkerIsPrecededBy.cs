/*
 * Defines the marker condition keyed by Keys.MarkerIsPrecededBy. Its Assign lambda reads Stages
 * and Secondary and calls Conditions.PrecededBy on method.Filter.Marker. It is the positive
 * counterpart of MarkerIsNotPrecededBy, with identical argument handling.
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
    public class MarkerIsPrecededBy : MethodCondition
    {
        public MarkerIsPrecededBy()
            : base(
                Id: Keys.MarkerIsPrecededBy,
                Name: Strings.ConditionIsPrecededBy,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var stagesArg = values(Keys.Stages);
                            var secondsArg = values(Keys.Secondary);

                            // If either Stages or Secondary is missing, no PrecededBy constraint
                            // is registered. The method keeps whatever filters it already had.
                            if (stagesArg == default(MethodArgument) || secondsArg == default(MethodArgument)) return;

                            // The seconds value comes from the first Secondary entry only. A
                            // Secondary converting to 4 gives seconds: 4.
                            var seconds = (double)Converters.Float(secondsArg.Values[0]);

                            // BraneRix.ComponentModel.Period.LinkRelation.Any is fixed, so a link to any matching event counts.
                            method.Filter.Marker.Conditions.PrecededBy(
                                filterDefs: stagesArg.Values,
                                relation: BraneRix.ComponentModel.Period.LinkRelation.Any,
                                seconds: seconds);
                        })
        {
        }
    }

}
