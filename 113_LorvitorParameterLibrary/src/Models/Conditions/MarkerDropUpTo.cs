/*
 * Defines the marker condition keyed by Keys.MarkerDropUpTo. Its Assign lambda appends a
 * PeakToPeak epoch filter to method.Filter.Marker.Epochs using an inclusive upper bound taken from
 * the Value argument. If Value is absent, the lambda returns and method is left unchanged.
 */
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class MarkerDropUpTo : MethodCondition
    {
        public MarkerDropUpTo()
            : base(
                Id: Keys.MarkerDropUpTo,
                Name: Strings.ConditionDropUpTo,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var dropValueArg = values(Keys.Value);

                            if (dropValueArg == default(MethodArgument)) return;

                            // Only Values[0] is used. A Value converting to 50 gives
                            // LessOrEqual(50), so an epoch at exactly 50 passes, unlike in
                            // MarkerDropLessThan.
                            var dropValue = (double)Converters.Float(dropValueArg.Values[0]);

                            method.Filter.Marker.Epochs.Add(
                                new EpochBasedFilter(
                                    filter: ValuesFilter.LessOrEqual(dropValue),
                                    attribute: EpochAttribute.PeakToPeak));
                        })
        {
        }
    }

}
