using System;
using System.Linq;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Represents a marker properties that can be written.
	/// </summary>
	public interface IWritableMarkers
	{
		/// <summary>
		/// Gets value indicating whether the marker container has any marker data.
		/// </summary>
		bool IsEmpty { get; }

		/// <summary>
		/// Adds a marker to the instance.
		/// </summary>
		/// <param name="marker">The new marker.</param>
		void Add(Marker marker);

		/// <summary>
		/// Perform a shift on the time in all markers in the collection.
		/// </summary>
		/// <param name="shift"></param>
		void TimeShift(TimeSpan shift);

        /// <summary>
        /// Removes a specified marker from the collection
        /// </summary>
        /// <param name="marker">The marker.</param>
        /// <param name="notify">Notify of deletion.</param>
        void Remove(Marker marker, bool notify);

        /// <summary>
        /// Removes a specified marker from the collection
        /// </summary>
        /// <param name="marker">The marker.</param>
        void Remove(Marker marker);

        /// <summary>
        /// Clears this instance.
        /// </summary>
        void Clear();
	}
}
