namespace BraneRix.ComponentModel
{
	using System.Collections.Generic;

	public static class MarkerMiscExtensions
	{
		/// <summary>
		/// makes a period range from all the periods of the markers provided
		/// </summary>
		public static Periods ToPeriods(this IEnumerable<Marker> markers)
		{
			Periods periods = new Periods();
			foreach (Marker marker in markers)
			{
				periods.Add(marker.Period);
			}
			return periods;
		}
	}

}
