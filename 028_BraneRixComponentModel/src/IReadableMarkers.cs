using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Represents a marker properties that can be read, but not written (immutable and read-only).
	/// </summary>
	public interface IReadableMarkers
	{
        /// <summary>
        /// Raised when a marker is added.
        /// </summary>
        event EventHandler<MarkerEventArgs> MarkerAdded;

        /// <summary>
        /// Raised when a marker has been deleted.
        /// </summary>
        event EventHandler<MarkerEventArgs> MarkerDeleted;

		/// <summary>
		/// Has the collection of markers been initialized yet or not.
		/// </summary>
		bool HasLoaded { get; }

		/// <summary>
		/// Gets an iterator object for a specific scoring ruleset and at the start of the next occurance of a certain action iterating through a given set of marker types.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="expression">The represented expression.</param>
		/// <param name="time">The time.</param>
		/// <returns>An marker iterator.</returns>
		IMarkerIterator NextIteratorAt(ScoreAction action, Expression expression,
									   DateTime time);

		/// <summary>
		/// Gets an iterator object for a specific scoring ruleset and at the start of the prvious occurance of a certain action iterating through a given set of marker types.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="expression">The represented expression.</param>
		/// <param name="time">The time.</param>
		/// <returns>An marker iterator.</returns>
		IMarkerIterator PreviousIteratorAt(ScoreAction action, Expression expression,
										   DateTime time);

		/// <summary>
		/// Returns all markers matching the provided parameters.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="period">The period.</param>
		/// <param name="relation">The relation.</param>
		/// <param name="expression">The represented expression.</param>
		/// <returns>A <see cref="IMarkerResults"/> instance.</returns>
		IMarkerResults Find(ScoreAction action, Period period, Period.Relation relation, Expression expression);

		/// <summary>
		/// Gets how many of each marker type that is present in this collection.
		/// </summary>
		MarkerKey[] Keys { get; }
	}


}
