/*
 * Defines the marker condition keyed by Keys.MarkerOverlaps. Its Assign lambda passes the whole
 * Stages list to method.Filter.Marker.Conditions.Overlapping.By. Nothing is converted.
 */
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class MarkerOverlaps : MethodCondition
    {
        public MarkerOverlaps()
            : base(
                Id: Keys.MarkerOverlaps,
                Name: Strings.ConditionOverlaps,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var stagesArg = values(Keys.Stages);

                            // A missing Stages argument ends the lambda early, so no overlap
                            // constraint is set.
                            if (stagesArg == default(MethodArgument)) return;

                            method.Filter.Marker.Conditions.Overlapping.By(stagesArg.Values);
                        })
        {
        }
    }

}
