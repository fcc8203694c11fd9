/*
 * Defines the marker condition keyed by Keys.MarkerMaxValueAtLeast. Its Assign lambda appends an
 * EpochBasedFilter on the Max attribute to method.Filter.Marker.Epochs, using an inclusive lower
 * bound from the Value argument. An absent Value leaves method unchanged.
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
    public class MarkerMaxValueAtLeast : MethodCondition
    {
        public MarkerMaxValueAtLeast()
            : base(
                Id: Keys.MarkerMaxValueAtLeast,
                Name: Strings.ConditionMaxValueAtLeast,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var maxValueArg = values(Keys.Value);

                            if (maxValueArg == default(MethodArgument)) return;

                            // Only the first Value entry is used. A Value converting to 20 gives
                            // GreaterOrEqual(20), so an epoch whose Max is exactly 20 passes.
                            var maxValue = (double)Converters.Float(maxValueArg.Values[0]);

                            method.Filter.Marker.Epochs.Add(
                                new EpochBasedFilter(
                                    filter: ValuesFilter.GreaterOrEqual(maxValue),
                                    attribute: EpochAttribute.Max));
                        })
        {
        }
    }

}
