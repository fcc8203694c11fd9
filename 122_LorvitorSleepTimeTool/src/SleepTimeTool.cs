using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.SleepTimeTool
{
	/// <summary>
	/// Tool for marking epochs as wake or sleep based off time of epoch spent upright.
	/// </summary>
	public class SleepTimeTool
	{
		private readonly IMarkers m_scoring;
		private readonly TimeSpan m_cutoff;

		#region Constructors

		public SleepTimeTool( IMarkers scoring, TimeSpan epochSize )
		{
			m_scoring = scoring;
			// The cutoff is half the epoch, so a 30 second epoch needs more than 15 seconds
			// upright to count as wake.
			m_cutoff = TimeSpan.FromSeconds( epochSize.TotalSeconds / 2 );
		}

		#endregion

		private static MarkerType Standing()
		{
			return FullTypes.Sleep.SleepType;
		}

		private static MarkerType Sit()
		{
			return FullTypes.Sleep.Wake;
		}

		/// <summary>
		/// Process the given epochs.
		/// </summary>
		/// <param name="epochs">Selection of epochs</param>
		/// <remarks>
		/// Marks an epoch as wake where time spent upright is more than half the epoch, otherwise as sleep.
		/// </remarks>
		public void Process( IEnumerable<Period> epochs )
		{
			// All markers are built first, so existing sleep markers are removed only after every
			// epoch has been classified.
			var markers = new List<Marker>();

			foreach ( var epoch in epochs ) {
				var type = IsEpochWake( epoch ) ? Sit() : Standing();
				markers.Add( new Marker( epoch, type ) );
			}

			// Removal must precede adding, otherwise the new markers would match the removal
			// filter and be deleted too.
			RemoveMarkersInStudy();
			AddMarkers( markers );
		}

		#region Determine Wake or Sleep

		public bool IsEpochWake( Period epoch )
		{
			var position = m_scoring.Find( epoch, Period.Relation.Overlaps, FullTypes.Position.Upright );
			// An epoch with no upright markers counts as sleep.
			if ( position == null || position.IsEmpty ) return false;
			// Durations within the epoch are summed as milliseconds; the comparison is strict, so
			// exactly half an epoch upright counts as sleep.
			return TimeSpan.FromMilliseconds( position.ToMarkers().Sum( m => ( m.Period & epoch ).Duration.TotalMilliseconds ) ) > m_cutoff;
		}

		#endregion

		#region Modification of Markers

		private void RemoveMarkersInStudy()
		{
			// Remove all the sleep markers currently existing.
			foreach ( var marker in m_scoring.Find( Period.Any, Period.Relation.Overlaps, FullTypes.Sleep.AllSleep | Standing() | Sit() ).ToMarkers() ) {
				m_scoring.Remove( marker );
			}
		}

		private void AddMarkers( IEnumerable<Marker> markers )
		{
			// Add in our new marker selection.
			foreach ( var marker in markers ) {
				m_scoring.Add( marker );
			}
		}

		#endregion
	}
}
