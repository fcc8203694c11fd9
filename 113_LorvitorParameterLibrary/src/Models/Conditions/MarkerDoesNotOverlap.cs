/*
 * Registers a marker condition that hands the values of its Markers argument to NotOverlapping.By
 * on the service's marker conditions; when the argument is absent, the filter is left unchanged.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
	public class MarkerDoesNotOverlap : MethodCondition
    {
		public MarkerDoesNotOverlap() : base(RefMethodNames.DoesNotOverlap, Strings.ConditionDoesNotOverlap, 
			MethodModelType.Marker, false,
			(getArgument, service) =>
			{
				MethodArgument markers = getArgument(Checks.Markers);
			    if (markers == null)
			        return;
				service.Filter.Marker.Conditions.NotOverlapping.By (markers.Values);
			})
		{ }
    }
}
