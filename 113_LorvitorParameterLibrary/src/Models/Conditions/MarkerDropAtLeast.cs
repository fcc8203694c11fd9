/*
 * Registers a marker condition that adds an epoch filter requiring the peak-to-peak attribute to
 * be greater than or equal to its Number argument; when that argument is absent, nothing is added.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class MarkerDropAtLeast : MethodCondition
    {
        public MarkerDropAtLeast() : base(RefMethodNames.DropAtLeast, Strings.ConditionDropAtLeast,
            MethodModelType.Marker, false,
            (getArgument, service) =>
            {
                MethodArgument number = getArgument(Checks.Number);
                if (number == null)
                    return;

                // Only the first value is read, and the cast below turns it into the double that
                // GreaterOrEqual expects.
                var decimalNumber = Converters.Float(number.Values[0]);

                service.Filter.Marker.Epochs.Add(new EpochBasedFilter(ValuesFilter.GreaterOrEqual((double)decimalNumber), EpochAttribute.PeakToPeak));
            })
        { }
    }
}
