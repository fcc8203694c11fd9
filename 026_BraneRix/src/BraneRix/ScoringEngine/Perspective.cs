/*
 * Serves as the base for marker views: derived classes supply the core four-argument Find, the
 * iterators, the keys and the events, and this class maps every other Find overload onto that core
 * call. A Find over several periods runs the core Find once per period and folds the answers
 * together with MarkerResults.Merge. LastModified and ModifiedSince share a timestamp and a tie
 * flag, so the first check at exactly the last modification time reports a change.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine {
	public abstract class Perspective: IPerspective, IReadableMarkers {
		#region private fields
		DateTime lastModified = DateTime.MinValue;
		bool lastWinningModification = false;
		#endregion
		#region protected properties and methods
		protected Perspective() {}
		/// <summary>
		/// Setting the time also arms the tie flag, so the next ModifiedSince call with exactly
		/// this time answers true.
		/// </summary>
		protected DateTime LastModified { set { lastModified = value; lastWinningModification = true; } }
		public virtual bool ModifiedSince(DateTime date) {
			if ( lastModified > date ) {
				return true;
			}
			// On an exact tie only the first call answers true: the flag is cleared, so a second
			// check with the same date returns false until LastModified is set again.
			if ( lastModified == date ) {
				bool modificationToReturn = lastWinningModification;
				lastWinningModification = false; // reset this, in case it's true
				return modificationToReturn;
			}
			return false;
		}
		#endregion
		#region IPeruspective implementation
		public IMarkerResults Find(ScoreAction action, Periods periods, Period.Relation relation, Expression expression) {
			// With no periods, the search covers Period.Any and ignores the given relation.
			if ( periods.IsEmpty ) {
				return Find(action, Period.Any, 0, expression);
			}
			// Starts empty so that the first merge yields just the first period's results.
			IMarkerResults results = new MarkerResults(); 
			foreach ( Period period in periods ) {
				IMarkerResults current = Find(action, period, relation, expression);
				results = MarkerResults.Merge(results, current);
			}
			return results;
		}
		public IMarkerResults Find(Period period, Expression expression) {
			return Find(0, period, 0, expression);
		}
		public IMarkerResults Find(Period period) {
			return Find(0, period, 0, Expression.All);
		}
		public IMarkerResults Find(Expression expression) {
			return Find(0, Period.Any, 0, expression);
		}
		public IMarkerResults Find() {
			return Find(0, Period.Any, 0, Expression.All);
		}
		#endregion

		#region abstract methods
		public abstract event EventHandler<MarkerEventArgs> MarkerAdded;		
		public abstract event EventHandler<MarkerEventArgs> MarkerDeleted;
		public abstract void Close();
		public abstract MarkerKey[] Keys { get; }
		public abstract IMarkerResults Find(ScoreAction action, Period period, Period.Relation relation, Expression expression);
		public abstract IMarkerIterator NextIteratorAt(ScoreAction action, Expression expression, DateTime time);
		public abstract IMarkerIterator PreviousIteratorAt(ScoreAction action, Expression expression, DateTime time);
		public abstract bool HasLoaded { get; }
		#endregion
	}
}
