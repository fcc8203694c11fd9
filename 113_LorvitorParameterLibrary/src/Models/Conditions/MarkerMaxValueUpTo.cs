/*
 * Defines the marker condition keyed by Keys.MarkerMaxValueUpTo. Its Assign lambda appends an
 * epoch filter on the Max attribute to method.Filter.Marker.Epochs, using an inclusive upper bound
 * from the Value argument. If Value is absent, method is left as it was.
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
    public class MarkerMaxValueUpTo : MethodCondition
    {
        public MarkerMaxValueUpTo()
            : base(
                Id: Keys.MarkerMaxValueUpTo,
                Name: Strings.ConditionMaxValueUpTo,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var maxValueArg = values(Keys.Value);

                            if (maxValueArg == default(MethodArgument)) return;

                            // The bound comes from Values[0]. A Value converting to 20 gives
                            // LessOrEqual(20), so a Max of exactly 20 still passes.
                            var maxValue = (double)Converters.Float(maxValueArg.Values[0]);

                            method.Filter.Marker.Epochs.Add(
                                new EpochBasedFilter(
                                    filter: ValuesFilter.LessOrEqual(maxValue),
                                    attribute: EpochAttribute.Max));
                        })
        {
        }
    }

}
