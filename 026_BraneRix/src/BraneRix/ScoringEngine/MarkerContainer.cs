using System;
using System.Collections.Generic;
using System.Threading;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{
	/// <summary>
	/// Represents a flat marker container, suitable for marker containment.
	/// </summary>
	/// <remarks>
	/// This type is thread safe.
	/// </remarks>
	public class MarkerContainer : IMarkerContainer, IReadableMarkers, IWritableMarkers, ISupportAliasing {

        private MarkerStore _markers;

		public MarkerContainer() {
            _markers = new MarkerStore();
		}

		#region events

		/// <summary>
		/// Occurs when a new marker is added.
		/// </summary>
		public event EventHandler<MarkerEventArgs> MarkerAdded;

		/// <summary>
		/// Occurs when a new marker is deleted.
		/// </summary>
		public event EventHandler<MarkerEventArgs> MarkerDeleted;

		#endregion

        internal MarkerStore GetMarkerStore() {
            return _markers;
        }

		#region Properties

	    public bool IsEmpty
	    {
            get {
                lock (_markers.SyncRoot)
                {
                    return _markers.IsEmpty();
                }
	        }
	    }

	    #endregion

		#region public methods

		/// <summary>
		/// Adds the specified marker to the set of markers.
		/// </summary>
		/// <param name="marker">The marker to be added.</param>
		/// <remarks>
		/// The Marker instance MUST be treated as immutable after passing to this method.
		/// </remarks>
		public void Add(Marker marker) {
            lock (_markers.SyncRoot)
            {
                _markers.Add(marker, false);
            }
            // The event is raised after the lock is released, so handlers run without holding
            // SyncRoot and may call back into the container.
            if (MarkerAdded != null) {
                MarkerAdded(this, new MarkerEventArgs(marker));
            }
		}

		/// <summary>
		/// Removes the specified marker, and if required, raise the 'deleted' event.
		/// </summary>
        /// <param name="marker">The marker to remove.</param>
		/// <param name="raiseEvent">if set to <c>true</c>, the 'deleted' event is raised.</param>
		/// <remarks>
		/// Equality is based <b>only</b> on the identification of the marker, for example, time from, time to, type, subtype, etc.
		/// and not the metadata inferred by the marker (i.e. association collection).
		/// Therefore it is safe for callers to pass a marker instance created from a group, chain or other collection of markers.
		/// </remarks>
		public void Remove(Marker marker, bool raiseEvent) {
            lock (_markers.SyncRoot)
            {
                _markers.Remove(marker);
            }
            // When raiseEvent is false, the marker is still removed but no handler is notified.
            if (raiseEvent && MarkerDeleted != null) {
                MarkerDeleted(this, new MarkerEventArgs(marker));
            }
        }

        /// <summary>
        /// Removes the specified marker.
        /// </summary>
        /// <param name="marker">The marker to remove.</param>
        /// <remarks>
        /// Equality is based <b>only</b> on the identification of the marker, for example, time from, time to, type, subtype, etc.
        /// and not the metadata inferred by the marker (i.e. association collection).
        /// Therefore it is safe for callers to pass a marker instance created from a group, chain or other collection of markers.
        /// </remarks>
        public void Remove(Marker marker)
        {
            Remove(marker, true);
        }

		/// <summary>
		/// Clears all markers from the container.
		/// </summary>
		public void Clear() {
            lock (_markers.SyncRoot)
            {
                _markers.Clear();
            }
        }


        /// <summary>
        /// Shifts all the markers contained to the requested time span.
        /// </summary>
        /// <param name="shift">The time span.</param>
        public void TimeShift(TimeSpan shift) {
            bool taken = false;
            object syncRoot = null;
            try
            {
                // The lock object is captured here, so the finally block releases the same monitor
                // it entered.
                Monitor.Enter(syncRoot = _markers.SyncRoot, ref taken);

                var newDict = new MarkerStore();

                // Penalties are copied first and scores second, so every marker in the old store
                // is moved into newDict with its shifted period.
                ProcessShift(newDict, shift, ScoreAction.False);
                ProcessShift(newDict, shift, ScoreAction.True);

                // The new store is fully built before its markers are moved back, and ProcessShift reads the old
                // store through _markers, so this must stay after both ProcessShift calls.
                _markers.Clear();
                CopyBack(newDict, ScoreAction.False);
                CopyBack(newDict, ScoreAction.True);
            }
            finally
            {
                if (taken)
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        private void CopyBack(MarkerStore source, ScoreAction action) {
            ComponentModel.IMarkerIterator iterator = MarkerIterator.NextAt(source, action, ComponentModel.Expression.All, DateTime.MinValue);
            while (iterator != null) {
                _markers.Add(iterator.Value, false);
                if (!iterator.MoveNext()) {
                    iterator = null;
                }
            }
        }

        /// <summary>
        /// Shift a score/penalty collection into a new dictionary.
        /// </summary>
        /// <param name="shifted">The dictionary that accepts the placed in new time.</param>
        /// <param name="shift">The shift.</param>
        /// <param name="action">The action.</param>
        private void ProcessShift(MarkerStore shifted, TimeSpan shift, ScoreAction action) {

            ScoringDelegate shiftedScorer = null;
            ScoringDelegate shiftedPenalty = null;

            // Starting at DateTime.MinValue with Expression.All walks every marker of this action
            // from the earliest time.
            ComponentModel.IMarkerIterator iterator = NextIteratorAt(action, ComponentModel.Expression.All, DateTime.MinValue);
            while (iterator != null) {
                ScoringDelegate doAction = null;
                switch (action) {
                    case ScoreAction.True: {
                        if (shiftedScorer == null) {
                            shiftedScorer = new ScoringDelegate(delegate(Marker m) {
                                shifted.Add(m, false);
                            });
                        }
                        doAction = shiftedScorer;
                        break;
                    }
                    case ScoreAction.False: {
                        if (shiftedPenalty == null) {
                            shiftedPenalty = new ScoringDelegate(delegate(Marker m) {
                                shifted.Add(m, false);
                            });
                        }
                        doAction = shiftedPenalty;
                        break;
                    }
                }
                var marker = iterator.Value;
                // Both ends move by the same amount, so the duration is kept: a period of 10:00 to
                // 11:00 shifted by +30 minutes becomes 10:30 to 11:30, and a negative shift moves
                // it earlier.
                marker.Period = new Period(marker.Period.From + shift, marker.Period.To + shift);
                doAction(marker);
                // The loop ends when the iterator can no longer advance, and a null first iterator
                // means no markers of this action exist.
                if (!iterator.MoveNext()) {
                    iterator = null;
                }
            }
        }

		/// <summary>
		/// Returns all marker keys that represent the current marker container.
		/// </summary>
		public ComponentModel.MarkerKey[] Keys
		{
			get
			{
				lock (_markers.SyncRoot)
				{
                    return _markers.GetKeys();
				}
			}
		}


		/// <summary>
		/// Returns all markers stored contained by the container for the specified period and expression.
		/// </summary>
		/// <param name="action">Determines the direction of the scoring markers (true or false) to return.</param>
		/// <param name="period">The period to search.</param>
		/// <param name="relation">The relation to apply with a period.</param>
		/// <param name="expression">Only return markers that match the search expression.</param>
		public IMarkerResults Find(ScoreAction action, Period period, Period.Relation relation, Expression expression)
		{
			bool isTrue = (action == ScoreAction.True);
			BucketSet store;
			MarkerResultList results = new MarkerResultList();

			lock (_markers.SyncRoot)
			{

				// load the initial set of periods inside which we're interested in.
				var tuple = _markers.GetBucketRange(period);

				// we find all buckets first
				store = _markers.FindBuckets(action, expression, tuple.Key, tuple.Value);

				// flag to just take the first bucket
				bool first = true;

				foreach (int bucket in store) {

					// check if we have markers in this bucket
					var list = _markers[bucket];
					foreach (StoredMarker actual in list) {

						// we want to make sure the marker (because of its time) is stored in this bucket best represents the current run.
						if (expression.IsMatch((Marker)actual)) {
							// check the period to determine if this score/penalty is actually applicable within the requested search period.
							bool passPeriod = actual.Period.IsRelatedTo(period, relation);
							// A marker is kept only if it matches the expression, meets the period
							// relation and has the requested direction.
							if (passPeriod && actual.IsScoringMarker() == isTrue) {

								// we only want this score/penalty if it is further down within this bucket.  
								// this flag here is to indicate the likelihood that this marker could belong to a previous bucket.
								bool isNotBestInStore = false;
								if (actual.IsLongLivedMarker()) {
									// some threshold calculations
									// long lived are markers that have a time range of over a few hours in duration.  
									// this is a stop-gap workaround to ensure such markers do not belong to a bucket where another marker should be better representing it.
									isNotBestInStore = (!first && actual.GetFirstBucketIndex() < bucket) && (bucket > tuple.Key && store.HasGap() || store.HasGap(actual.GetFirstBucketIndex(), bucket));
								}

								// if we've passed all the checks, add the resulting marker.
								if (!isNotBestInStore) {
									// add it...
									results.Add((Marker)actual);
								}
							}
						}
					}
					// After the first bucket has been processed, the long-lived check above
					// applies to every later bucket.
					first = false;
				}
			}

			// Results are collected under the lock and returned after it is released.
			return new MarkerResults(results);
		}


		/// <summary>
		/// Obtains the next scoring/penalty iterator that meets the expression criteria in time for the requested time from.
		/// </summary>
		/// <param name="action">Determines the direction of the scoring markers (true or false) to return.</param>
		/// <param name="expression">The search expression.</param>
		/// <param name="time">The time from.</param>
		public ComponentModel.IMarkerIterator NextIteratorAt(ScoreAction action, Expression expression, DateTime time)
		{
			// This call runs without taking SyncRoot.
			return MarkerIterator.NextAt(_markers, action, expression, time);
		}



		/// <summary>
		/// Obtains the previous scoring/penalty iterator that meets the expression criteria in time for the requested time from.
		/// </summary>
		/// <param name="action">Determines the direction of the scoring markers (true or false) to return.</param>
		/// <param name="expression">The search expression.</param>
		/// <param name="time">The time from.</param>
		public ComponentModel.IMarkerIterator PreviousIteratorAt(ScoreAction action, Expression expression, DateTime time)
		{
			return MarkerIterator.PreviousAt(_markers, action, expression, time);
		}

		#endregion


        /// <summary>
        /// This container always reports itself as loaded.
        /// </summary>
        public bool HasLoaded { get { return true; } }

        SignalType[] ISupportAliasing.SignalTypes
        {
            set {
                // A null value is ignored, and the current signal types stay in place.
                if (value != null)
                {
                    lock (_markers.SyncRoot)
                    {
                        _markers.SetSignalTypes(value);
                    }
                }
            }
        }

    }
}
