/*
 * Defines the marker condition keyed by Keys.MarkerDropLessThan. Its Assign lambda reads the Value
 * argument and appends an EpochBasedFilter to method.Filter.Marker.Epochs that keeps epochs whose
 * PeakToPeak attribute is strictly below that number. If Value is absent, the lambda returns
 * before any filter is built.
 */
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class MarkerDropLessThan : MethodCondition
    {
        public MarkerDropLessThan()
            : base(
                Id: Keys.MarkerDropLessThan,
                Name: Strings.ConditionDropLessThan,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var dropValueArg = values(Keys.Value);

                            if (dropValueArg == default(MethodArgument)) return;

                            // Only the first entry of Values is read, and later entries are
                            // ignored. A Value converting to 50 gives LessThan(50), which passes
                            // 49.9 and rejects 50.
                            var dropValue = (double)Converters.Float(dropValueArg.Values[0]);

                            method.Filter.Marker.Epochs.Add(
                                new EpochBasedFilter(
                                    filter: ValuesFilter.LessThan(dropValue),
                                    attribute: EpochAttribute.PeakToPeak));
                        })
        {
        }
    }
}
