using System;
using BraneRix.ComponentModel;
using System.Collections.Generic;

namespace BraneRix.ScoringEngine
{
	/// <summary>
	/// Simple perspective that wraps an IReadableMarkers.
	/// </summary>
	public class BasicPerspective : Perspective 
	{
		/// <summary>
		/// The wrapped store; this class owns only its subscriptions to it, which Close removes.
		/// </summary>
		private IReadableMarkers m_stuff;
        private ScoringKey m_tag;
		private EventHandler<MarkerEventArgs> m_markerAdded;
        private EventHandler<MarkerEventArgs> m_markerDeleted;
		
		/// <summary>
		/// Create a BasicPerspective instance.
		/// </summary>
		internal BasicPerspective(IReadableMarkers stuff, ScoringKey tag)
        {
            m_tag = tag;
			m_stuff = stuff;
			// Subscribing here means every instance stays reachable from the store until Close is
			// called.
			m_stuff.MarkerAdded += OnMarkerAdded;
			m_stuff.MarkerDeleted += OnMarkerDeleted;
		}
		
		/// <summary>
		/// Fires when a Marker is added. 
		/// </summary>
		public override event EventHandler<MarkerEventArgs> MarkerAdded
        {
            add
            {
                // Lock-free subscribe: retry until no other thread has swapped the delegate
                // between the read and the exchange.
                EventHandler<MarkerEventArgs> handler = m_markerAdded;
                EventHandler<MarkerEventArgs> assumed;
                do
                {
                    assumed = handler;
                    EventHandler<MarkerEventArgs> combined =
                            (EventHandler<MarkerEventArgs>)Delegate.Combine(assumed, value);
                    // CompareExchange returns the value it found; if that is not the one combined
                    // from, another subscriber won and the loop retries.
                    handler =
                            System.Threading.Interlocked.CompareExchange<EventHandler<MarkerEventArgs>>(
                                    ref m_markerAdded, combined, assumed);
                } while (handler != assumed);
            }
            remove
            {
                // Same retry loop as add, so a concurrent add and remove cannot lose each other's
                // change.
                EventHandler<MarkerEventArgs> handler = m_markerAdded;
                EventHandler<MarkerEventArgs> assumed;
                do
                {
                    assumed = handler;
                    EventHandler<MarkerEventArgs> uncombined =
                            (EventHandler<MarkerEventArgs>)Delegate.Remove(assumed, value);
                    handler =
                            System.Threading.Interlocked.CompareExchange<EventHandler<MarkerEventArgs>>(
                                    ref m_markerAdded, uncombined, assumed);
                } while (handler != assumed);
            }
        }
		
		/// <summary>
		/// Fires when a Marker is deleted.  
		/// </summary>
		public override event EventHandler<MarkerEventArgs> MarkerDeleted
        {
            // Identical lock-free pattern to MarkerAdded, applied to the deletion delegate.
            add
            {
                EventHandler<MarkerEventArgs> handler = m_markerDeleted;
                EventHandler<MarkerEventArgs> assumed;
                do
                {
                    assumed = handler;
                    EventHandler<MarkerEventArgs> combined =
                            (EventHandler<MarkerEventArgs>)Delegate.Combine(assumed, value);
                    handler =
                            System.Threading.Interlocked.CompareExchange<EventHandler<MarkerEventArgs>>(
                                    ref m_markerDeleted, combined, assumed);
                } while (handler != assumed);
            }
            remove
            {
                EventHandler<MarkerEventArgs> handler = m_markerDeleted;
                EventHandler<MarkerEventArgs> assumed;
                do
                {
                    assumed = handler;
                    EventHandler<MarkerEventArgs> uncombined =
                            (EventHandler<MarkerEventArgs>)Delegate.Remove(assumed, value);
                    handler =
                            System.Threading.Interlocked.CompareExchange<EventHandler<MarkerEventArgs>>(
                                    ref m_markerDeleted, uncombined, assumed);
                } while (handler != assumed);
            }
        }
		
		/// <summary>
		/// The keys of the perspective
		/// </summary>
		public override MarkerKey[] Keys
		{
			// Passed straight through, so callers see the store's own array rather than a copy
			// made here.
			get {return m_stuff.Keys;}
		}		
		
		/// <summary>
		/// Finds Markers based on where a Period lies (or is not) relative to all Marker Periods.
		/// </summary>
		public override IMarkerResults Find(ScoreAction action, Period period, Period.Relation relation,  Expression expression)
		{
			return m_stuff.Find(action, period, relation, expression);
		}
		
		/// <summary>
		/// Returns a (forward) iterator of Markers that "starts" at the given time
		/// </summary>
		public override IMarkerIterator NextIteratorAt(ScoreAction action, Expression expression, DateTime time)
		{
			return m_stuff.NextIteratorAt(action, expression, time);
		}
		
		/// <summary>
		/// Returns a (reverse) iterator of Markers that "starts" at the given time
		/// </summary>
		public override IMarkerIterator PreviousIteratorAt(ScoreAction action, Expression expression, DateTime time)
		{
			return m_stuff.PreviousIteratorAt(action, expression, time);
		}
		
		/// <summary>
		/// Returns true if the background thread used to load the cache from disk has completed.
		/// </summary>
		public override bool HasLoaded
		{
			// Reports the store's load state unchanged; this view adds no loading of its own.
			get { return m_stuff.HasLoaded;}
		}

		/// <summary>
		/// Terminates the association between this BasicPerspective and it's <see cref="Bucket"/>.
		/// </summary>
		public override void Close()
		{
			// Close only detaches the handlers; the store itself stays open and usable by others.
			m_stuff.MarkerAdded -= OnMarkerAdded;
			m_stuff.MarkerDeleted -= OnMarkerDeleted;
		}

        private void OnMarkerAdded(Object sender, MarkerEventArgs e)
        {
            // LastModified moves on every store change, even when nobody listens to this view.
            LastModified = DateTime.Now;
            if (m_markerAdded != null)
            {
                // The sender is replaced with this view so listeners see the perspective, not the
                // underlying store.
                m_markerAdded(this, e);
            }
        }

        private void OnMarkerDeleted(Object sender, MarkerEventArgs e)
        {
            // Same as additions: the timestamp is kept current whether or not a handler is
            // attached.
            LastModified = DateTime.Now;
            if (m_markerDeleted != null)
            {
                m_markerDeleted(this, e);
            }
        }
	}    
}
