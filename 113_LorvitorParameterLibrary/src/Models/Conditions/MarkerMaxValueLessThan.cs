/*
 * Defines the marker condition keyed by Keys.MarkerMaxValueLessThan. Its Assign lambda appends an
 * epoch filter on the Max attribute to method.Filter.Marker.Epochs, using a strict upper bound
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
    public class MarkerMaxValueLessThan : MethodCondition
    {
        public MarkerMaxValueLessThan()
            : base(
                Id: Keys.MarkerMaxValueLessThan,
                Name: Strings.ConditionMaxValueLessThan,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var maxValueArg = values(Keys.Value);

                            if (maxValueArg == default(MethodArgument)) return;

                            // Only the first Value entry is converted. A Value converting to 20
                            // gives LessThan(20), so a Max of 19.9 passes and 20 does not.
                            var maxValue = (double)Converters.Float(maxValueArg.Values[0]);

                            method.Filter.Marker.Epochs.Add(
                                new EpochBasedFilter(
                                    filter: ValuesFilter.LessThan(maxValue),
                                    attribute: EpochAttribute.Max));
                        })
        {
        }
    }

}
