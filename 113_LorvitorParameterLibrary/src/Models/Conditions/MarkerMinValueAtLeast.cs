/*
 * Defines the marker condition keyed by Keys.MarkerMinValueAtLeast. Its Assign lambda appends an
 * EpochBasedFilter on the Min attribute to method.Filter.Marker.Epochs, using an inclusive lower
 * bound from the Value argument. If Value is absent, the lambda returns without adding a filter.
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
    public class MarkerMinValueAtLeast : MethodCondition
    {
        public MarkerMinValueAtLeast()
            : base(
                Id: Keys.MarkerMinValueAtLeast,
                Name: Strings.ConditionMinValueAtLeast,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var minValueArg = values(Keys.Value);

                            if (minValueArg == default(MethodArgument)) return;

                            // Only the first Value entry is read. A Value converting to 5 gives
                            // GreaterOrEqual(5), so an epoch whose Min is exactly 5 passes.
                            var minValue = (double)Converters.Float(minValueArg.Values[0]);

                            method.Filter.Marker.Epochs.Add(
                                new EpochBasedFilter(
                                    filter: ValuesFilter.GreaterOrEqual(minValue),
                                    attribute: EpochAttribute.Min));
                        })
        {
        }
    }

}
