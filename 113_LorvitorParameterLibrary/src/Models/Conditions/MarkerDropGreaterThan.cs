/*
 * Registers a marker condition like the at-least one but strict: the added epoch filter requires
 * the peak-to-peak attribute to be greater than the Number argument.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
	public class MarkerDropGreaterThan : MethodCondition
    {
        public MarkerDropGreaterThan() : base(RefMethodNames.DropGreaterThan, Strings.ConditionDropGreaterThan, 
			MethodModelType.Marker, false,
			(getArgument, service) =>
			{
				MethodArgument number = getArgument(Checks.Number);
			    if (number == null)
			        return;
			    // Only Values[0] is used, so a value equal to the number fails this filter where
			    // MarkerDropAtLeast would pass it.
			    var decimalNumber = Converters.Float (number.Values [0]);

				service.Filter.Marker.Epochs.Add (new EpochBasedFilter(ValuesFilter.GreaterThan ((double)decimalNumber), EpochAttribute.PeakToPeak));
			})
		{ }
	}
}
