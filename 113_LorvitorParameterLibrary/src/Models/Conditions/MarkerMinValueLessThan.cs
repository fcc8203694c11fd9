/*
 * Defines the marker condition keyed by Keys.MarkerMinValueLessThan. Its Assign lambda appends an
 * epoch filter on the Min attribute to method.Filter.Marker.Epochs, using a strict upper bound
 * from the Value argument. If Value is absent, the lambda returns first.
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
    public class MarkerMinValueLessThan : MethodCondition
    {
        public MarkerMinValueLessThan()
            : base(
                Id: Keys.MarkerMinValueLessThan,
                Name: Strings.ConditionMinValueLessThan,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var minValueArg = values(Keys.Value);

                            if (minValueArg == default(MethodArgument)) return;

                            // Only the first Value entry is converted. A Value converting to 5
                            // gives LessThan(5), so a Min of 4.9 passes and 5 is rejected.
                            var minValue = (double)Converters.Float(minValueArg.Values[0]);

                            method.Filter.Marker.Epochs.Add(
                                new EpochBasedFilter(
                                    filter: ValuesFilter.LessThan(minValue),
                                    attribute: EpochAttribute.Min));
                        })
        {
        }
    }

}
