using System;

using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{
	/// <summary>
	/// Empty perspective.
	/// </summary>
	public class EmptyPerspective : Perspective
	{
		/// <summary>
		/// Create an Empty Perspective instance.
		/// </summary>
		public EmptyPerspective()
		{
		}

		/// <summary>
		/// Keys
		/// </summary>
		public override MarkerKey[] Keys
		{
			get
			{
				// A fresh zero-length array each call, never null, so callers can iterate without
				// a check.
				return new MarkerKey[0];
			}
		}
		
	    /// <summary>
	    /// Find markers.
	    /// </summary>
		public override IMarkerResults Find(ScoreAction action, Period period, Period.Relation relation,  Expression expression)
		{
			// An empty result set rather than null, unlike the iterator methods below.
			return new MarkerResults();
		}

		/// <summary>
		/// Terminates the association between this EmptyPerspective and it's <see cref="Bucket"/>.
		/// </summary>
		public override void Close()
		{
		}


		/// <summary>
		/// Fires when a Marker is added (not supported).
		/// </summary>
		public override event EventHandler<MarkerEventArgs> MarkerAdded;

		/// <summary>
		/// Fires when a Marker is deleted (not supported).
		/// </summary>
		public override event EventHandler<MarkerEventArgs> MarkerDeleted;

		/// <summary>
		/// Always returns <c>false</c> since this class does not carry Markers.
		/// </summary>
		public override bool ModifiedSince(DateTime date)
		{
			// No markers ever change here, so no date can be later than a modification.
			return false;
		}

		/// <summary>
		/// Returns a (forward) iterator of Markers that "starts" at the given time.
		/// Will always return NULL since it has no Markers.
		/// </summary>
		public override IMarkerIterator NextIteratorAt(ScoreAction action,  Expression expression, DateTime fromTime)
		{
			// Callers must handle null here; no empty iterator is built.
			return null;
		}

		/// <summary>
		/// Returns a (reverse) iterator of Markers that "starts" at the given time.
		/// Will always return NULL since it has no Markers.
		/// </summary>
		public override IMarkerIterator PreviousIteratorAt(ScoreAction action,  Expression expression,  DateTime time)
		{
			return null;
		}

		/// <summary>
		/// True once the background thread used to load the cache from disk has completed.
		/// </summary>
		public override bool HasLoaded
		{
			// Nothing to load, so this view counts as loaded at once and never holds back a
			// layered HasLoaded.
			get { return true; }
		}
	}
}
