/*
 * Defines the marker condition keyed by Keys.MarkerMinValueGreaterThan. Its Assign lambda appends
 * an epoch filter on the Min attribute to method.Filter.Marker.Epochs, using a strict lower bound
 * from the Value argument. If Value is absent, no filter is added.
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
    public class MarkerMinValueGreaterThan : MethodCondition
    {
        public MarkerMinValueGreaterThan()
            : base(
                Id: Keys.MarkerMinValueGreaterThan,
                Name: Strings.ConditionMinValueGreaterThan,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var minValueArg = values(Keys.Value);

                            if (minValueArg == default(MethodArgument)) return;

                            // The bound is taken from Values[0] only. A Value converting to 5
                            // gives GreaterThan(5), which rejects a Min of exactly 5 and passes
                            // 5.1.
                            var minValue = (double)Converters.Float(minValueArg.Values[0]);

                            method.Filter.Marker.Epochs.Add(
                                new EpochBasedFilter(
                                    filter: ValuesFilter.GreaterThan(minValue),
                                    attribute: EpochAttribute.Min));
                        })
        {
        }
    }

}
