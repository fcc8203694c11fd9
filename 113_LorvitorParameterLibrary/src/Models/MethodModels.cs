/*
 * Exposes a fixed set of method models, each created once in the constructor with its own default
 * arguments. Enumerating the collection yields them in construction order, while ListSorted yields
 * them ordered by label.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ParameterLibrary.Models.Methods;

namespace Lorvitor.ParameterLibrary.Models
{
	/// <summary>
	/// The methods this library offers.
	/// </summary>
	public class MethodModels : IEnumerable<MethodModel>
	{
		/// <summary>
		/// Enumeration hands out these same instances each time, so callers should Clone a model
		/// before editing it.
		/// </summary>
		private readonly IEnumerable<MethodModel> _items;

		public MethodModels()
		{
			// Each entry is built with its own default arguments.
			_items = new MethodModel[]
			{
				new MarkerAverageDuration(),
				new MarkerCount(),
				new MarkerCountPerHour(),
				new MarkerDurationPercentage(),
				new MarkerLongestDuration(),
				new MarkerTotalDuration(),
				new MarkerPeriodFrom(),
				new MarkerPeriodTo(),
				new MarkerShortestDuration(),
				new PeriodTotalDuration(),
				new PeriodDurationPercentage(),
				new PeriodStartTime(),
				new PeriodStopTime(),
				new SignalAverageValue(),
				new SignalCentileValue(),
				new SignalEpochAverageDrop(),
				new SignalEpochAverageMin(),
				new SignalEpochMinDrop(),
				new SignalMaximumValue(),
				new SignalMinimumValue(),
				new SignalTotalDuration()
			};
		}

		/// <summary>Orders by the localized label.</summary>
		public IEnumerable<MethodModel> ListSorted()
		{
			// The sort is deferred and reruns on each enumeration. Models with equal labels keep
			// their construction order.
			return _items.OrderBy(m => m.Label);
		}

		public IEnumerator<MethodModel> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		/// <summary>
		/// The non-generic enumerator delegates to the generic one, so both yield the same
		/// sequence.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
