using System;
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace Lorvitor.SleepTimeTool
{
	/// <summary>
	/// Collection of helper methods common to the SleepTimeTool Wizard.
	/// </summary> 
	public static class SleepTimeToolHelper
	{
		/// <summary>
		/// Gets all valid epochs in the current study using the workspace provided.
		/// </summary>
		/// <param name="workspace">Workspace to collect epochs from.</param>
		/// <returns>List of periods if valid, null if not valid.</returns>
		public static IEnumerable<Period> GetValidEpochsFromWorkspace( IWorkspace workspace )
		{
			// A null workspace or recording returns null rather than an empty list.
			if ( workspace?.Recording == null ) {
				return null;
			}

			var result = new List<Period>();
			// Epochs are only built where signal data overlaps the active periods.
			var periods = workspace.Recording.Signals.ToPeriods( TimeSpan.Zero ) & workspace.Periods.Active;
			int sub;
			var epochTimeSpan = workspace.EpochSize;
			var secondsInAnEpoch = epochTimeSpan.TotalSeconds;

			foreach ( var period in periods ) {
				var startEpoch = workspace.DateToEpoch( period.From );
				var endEpoch = workspace.DateToEpoch( period.To );
				var fromDate = workspace.EpochToDate( startEpoch );
				// The first epoch is aligned to the epoch grid, so it can start before the period
				// and is kept only if it overlaps it.
				var epoch = new Period( fromDate, epochTimeSpan );

				// See if the current epoch intersects the start of the period
				if ( epoch.IsRelatedTo( period, Period.Relation.Overlaps ) ) {
					result.Add( epoch );
				}

				// Fill in regular epochs in the center.
				var count = endEpoch - startEpoch;

				// Interior epochs fill the span between the first and last epoch, e.g. epochs 3 to
				// 7 give count 4 and add 4, 5 and 6.
				for ( sub = 1; sub < count; sub++ ) {
					result.Add( new Period( fromDate.AddSeconds( secondsInAnEpoch * sub ), epochTimeSpan ) );
				}

				// See if the current epoch intersects the end of the period
				var toDate = new Period( fromDate.AddSeconds( secondsInAnEpoch * count ), epochTimeSpan );

				// The last epoch may extend past the period end and is kept only if it overlaps
				// it and is not the first epoch.
				if ( count > 0 && toDate.IsRelatedTo( period, Period.Relation.Overlaps ) ) {
					result.Add( toDate );
				}
			}

			return result;
		}
	}
}
