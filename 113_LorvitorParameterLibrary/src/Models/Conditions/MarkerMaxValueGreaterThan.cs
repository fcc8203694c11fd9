/*
 * Defines the marker condition keyed by Keys.MarkerMaxValueGreaterThan. Its Assign lambda appends
 * an epoch filter on the Max attribute to method.Filter.Marker.Epochs, using a strict lower bound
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
    public class MarkerMaxValueGreaterThan : MethodCondition
    {
        public MarkerMaxValueGreaterThan()
            : base(
                Id: Keys.MarkerMaxValueGreaterThan,
                Name: Strings.ConditionMaxValueGreaterThan,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var maxValueArg = values(Keys.Value);

                            if (maxValueArg == default(MethodArgument)) return;

                            // The bound comes from Values[0] alone. A Value converting to 20 gives
                            // GreaterThan(20), which rejects a Max of exactly 20 and passes 20.1.
                            var maxValue = (double)Converters.Float(maxValueArg.Values[0]);

                            method.Filter.Marker.Epochs.Add(
                                new EpochBasedFilter(
                                    filter: ValuesFilter.GreaterThan(maxValue),
                                    attribute: EpochAttribute.Max));
                        })
        {
        }
    }

}
