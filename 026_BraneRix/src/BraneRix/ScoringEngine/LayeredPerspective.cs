using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{
	/// <summary>
	/// A layered perspective that "stacks" perspectives. Results 
	/// from the background layer are only incorporated when there are no results for front
	/// perspectives.
	/// </summary>
	public class LayeredPerspective : Perspective 
	{
        /// <summary>
        /// Flattened layers in front-to-back order; nested layered views contribute their own lists
        /// instead of themselves.
        /// </summary>
        private List<IPerspective> m_list;
		private IPerspective m_front;
		private IPerspective m_back;
		private EventHandler<MarkerEventArgs> m_markerAdded;
        private EventHandler<MarkerEventArgs> m_markerDeleted;
		
		/// <summary>
		/// Create a LayeredPerspective instance.
		/// </summary>
		public LayeredPerspective(IPerspective front, IPerspective back)
		{
			if (front == null) 
			{
				throw new ArgumentNullException("front");
			}
			if (back == null) 
			{
				throw new ArgumentNullException("back");
			}

			m_front = front;
			m_back = back;
			
			// Both layers are subscribed so changes in either can be translated into what this
			// merged view shows.
			m_front.MarkerAdded += OnFrontMarkerAdded;
			m_front.MarkerDeleted += OnFrontMarkerDeleted;
			
			m_back.MarkerAdded += OnBackMarkerAdded;
			m_back.MarkerDeleted += OnBackMarkerDeleted;

            
			if (m_front is LayeredPerspective)
            {
                 // Copying the front's list keeps its order, so for example front [A,B] and back C
                 // give [A,B,C].
                 m_list =  new List <IPerspective>(((LayeredPerspective)m_front).m_list);
            }		
            else
            {
                m_list = new List <IPerspective> ( new IPerspective[]{m_front});
            }
            if (m_back is LayeredPerspective)
            {
                // A layered back is expanded in place, so the list holds only leaf layers.
                m_list.AddRange(((LayeredPerspective)m_back).m_list);
            }
            else
            {
                m_list.Add(m_back);
            }
			LastModified = DateTime.Now;
		}
		
		

        /// <summary>
        /// Determines if the given marker exists in the given perspective.
        /// </summary>
        private static Boolean Exists(IPerspective perspective, Marker marker)
        {
            Boolean exists = false;
            // Only markers on the same period are candidates; a same key on a different period
            // does not count.
            IMarkerResults sameAddress = perspective.Find(marker.Period);
            foreach (Marker candidate in sameAddress)
            {
                // A match by key alone is enough to say the marker is hidden.
                if (candidate.Key.CompareTo(marker.Key) == 0)
                {
                    exists = true;
                    break;
                }
            }
            return exists;

        }

        /// <summary>
        /// Gets all the markers in the given perspective with the same key as this marker.
        /// </summary>
        private static IMarkerResults GetSame(IPerspective perspective, Marker marker)
        {
            MarkerList same = new MarkerList();

            // Collects every same-key marker on the same period, which may be more than one.
            foreach (Marker candidate in perspective.Find(marker.Period))
            {
                if (candidate.Key.CompareTo(marker.Key) == 0)
                {
                    same.Add(candidate);
                }
            }
            return new MarkerResults(same);

        }
        
		private void OnBackMarkerAdded(Object sender, MarkerEventArgs e)
		{
			// With no listener only the timestamp is updated, skipping the lookup in the front.
			if (m_markerAdded != null)
			{
				// A back addition hidden by a same-key front marker is not visible here, so no
				// event is raised.
				if (!Exists(m_front, e.Marker))
				{
					LastModified = DateTime.Now;
					m_markerAdded(this, e);
				}
			}
            else
            {
                LastModified = DateTime.Now;
            }
		}
		

		private void OnBackMarkerDeleted(Object sender, MarkerEventArgs e)
		{
			if (m_markerDeleted != null)
			{
				// Deleting a hidden back marker changes nothing visible, so it is swallowed.
				if (!Exists(m_front, e.Marker))
				{
					LastModified = DateTime.Now;
					m_markerDeleted(this, e);
				}
			}
            else
            {
                LastModified = DateTime.Now;
            }
		}
				
		/// <summary>
		/// Raises a deletion for each back marker with the same key that differs from the
		/// added marker, then notifies the addition.
		/// </summary>
		private void OnFrontMarkerAdded(Object sender, MarkerEventArgs e)
		{
			if (m_markerAdded != null)
			{			
                // Back markers with the key of the new front marker become hidden by it.
                IMarkerResults back = GetSame(m_back, e.Marker);

                foreach (Marker candidate in back)
                {
                    // A back marker equal to the added one is not reported as deleted, since the
                    // add replaces it in place.
                    if (candidate.CompareTo(e.Marker) != 0 && m_markerDeleted != null)
                    {
                        // Deletions go out before the addition so listeners never hold the hidden
                        // and hiding markers at once.
                        m_markerDeleted(this, new MarkerEventArgs(candidate));
                    }
                }
				m_markerAdded(this, e);
            }
            else
            {
                // With no add listener no hiding deletions are raised, only the timestamp updated.
                LastModified = DateTime.Now;
            }
		}

        /// <summary>
        /// True only when the back holds a marker fully equal to the given one, not just one with
        /// the same key.
        /// </summary>
        private Boolean Exists(Marker marker)
        {
            Boolean exists = false;
            IMarkerResults sameAddress = GetSame(m_back, marker);
            foreach (Marker candidate in sameAddress)
            {
                if (candidate.CompareTo(marker) == 0)
                {
                    exists = true;
                    break;
                }
            }
            return exists;

        }

        /// <summary>
        /// If this Marker has been deleted in the front, check the back for matching Marker
        /// candidates. If any exist, they are currently "HISTORIC" so generate an update in place
        /// so that we can un-hide the HISTORIC markers in the back.
        /// 
        /// because the HISTORIC marker in the back has the same period as the deleted marker
        /// in the front, we need to make sure we raise events in from-time order. otherwise
        /// the HISTORIC marker prevents the DELETED marker from being added into the collection,
        /// since it appears to be hidden by the HISTORIC marker.
        /// 
        /// once we get past the deleted marker in the front, all the appropriate markers
        /// in the the back will have been un-hidden, and we can safely raise the deletion
        /// for the back marker.
        /// </summary>
        private void OnFrontMarkerDeleted(Object sender, MarkerEventArgs e)
		{
			if (m_markerDeleted != null)
			{
				Collection<Marker> backReplacements = new Collection<Marker>();
				IMarkerResults mr = GetSame(m_back, e.Marker);
                
                // If the back holds the very same marker it stays visible, so nothing needs
                // un-hiding.
                if (!Exists(e.Marker))
                {
                    foreach (Marker m in mr)
                    {
                        // check to see if there is anything in the front that will unHIDE the SCORED marker
                        if (GetSame(m_front, m).Count == 0)
                        {
                            backReplacements.Add(m);
                        }
                    }
                }

                //always raise the delete
                Boolean raise_delete_eventually = false;

                if (backReplacements.Count > 0) 
				{ 
					LastModified = DateTime.Now; 
				} 

                foreach (Marker replacement in backReplacements)
                {
                    // if any deletion is within this marker, we need to ensure the order by raising
                    // this deletion of the SCORED marker after the marker it contains has been raised.
                    Boolean raise_delete_now = !raise_delete_eventually && replacement.Period.From > e.Marker.Period.From;

                    if (raise_delete_now)
                    {
                        m_markerDeleted(this, e); // raised after the contained marker
                        raise_delete_eventually = true;
                    }
                    if (m_markerAdded != null)
                    {
                        // Each freed back marker is announced as an addition so listeners show it
                        // again.
                        m_markerAdded(this, new MarkerEventArgs(replacement)); //raised before contained marker
                    }
				}

                // If every replacement starts at or before the deleted marker, or there are none,
                // the deletion goes last.
                if (!raise_delete_eventually)
                {
                    m_markerDeleted(this, e);
                }

            }
            else
            {
                LastModified = DateTime.Now;
            }
		}

        /// <summary>
        /// Centralized code that does something on the front (say query a range)
        /// then removes any masked results in the back and merged results from back and front.
        /// </summary>
        private IMarkerResults Find(Period period, Period.Relation relation, Expression expression)
        {
            IPerspective front = m_front;
            IPerspective back = m_back;
            return InnerFind(front, back, period, relation, expression);

        }

        /// <summary>
        /// Merges the scored layered results with the back markers that overlap
        /// front markers of the same type.
        /// </summary>
        private static IMarkerResults InnerFind(IPerspective front, IPerspective back, Period period, Period.Relation relation, Expression expression)
        {
            // Scored results from both layers, with back markers overlapped by the front removed.
            IMarkerResults markers = InnerFind(front, back, ScoreAction.SCORE, period, relation, expression);
            IMarkerResults front_markers = front.Find(ScoreAction.NONE, period, relation, expression);
            IMarkerResults back_markers = back.Find(ScoreAction.NONE, period, relation, expression);
            // Unscored back markers are kept only where they overlap a front marker of the same
            // type.
            IMarkerResults merged_markers = back_markers.GetOverlappingOfSameType(front_markers);
            return MarkerResults.Merge(markers, merged_markers);
        }

        /// <summary>
        /// Queries front and back with the given action, removes the back markers overlapped
        /// by the front and merges the rest with the front results.
        /// </summary>
        private static IMarkerResults InnerFind(IPerspective front, IPerspective back, ScoreAction action, Period period, Period.Relation relation, Expression expression)
        {
            IMarkerResults m_markers = back.Find(action, period, relation, expression);
            // we always take the given action from "front", that is "score" or "none" 
            IMarkerResults m1_markers = front.Find(action, period, relation, expression);
            // The front must mask the back before the merge, or hidden back markers would reach
            // the result.
            MarkerResults.RemoveOverlapping(front, ref m_markers);
            return MarkerResults.Merge(m1_markers, m_markers);
        }

        /// <summary>
        /// Scrubs results from the sets
        /// </summary>
        /// <param name="period">excluded range of markers</param>
        /// <param name="relation">excluded Containment relation</param>
        /// <param name="expression">expression to drive exclusions w.r.t.</param>
        /// <param name="top">top perspective</param>
        /// <param name="bottom">bottom perspective</param>
        /// <param name="aggregateMatches">scored markers gathered from the layers processed so far</param>
        /// <param name="frontAdjusted">merged results so far</param>
        /// <param name="backAdjusted">group results so far</param>
        private static void ScrubResultsFromPerspectives(Period period, Period.Relation relation, Expression expression,
                                                         IPerspective top, IPerspective bottom,
                                                         IMarkerResults aggregateMatches,
                                                         ref IMarkerResults frontAdjusted, ref IMarkerResults backAdjusted)
        {
            IMarkerResults markersInBackOfRange = bottom.Find(ScoreAction.NONE, period, relation, expression);
            //removes from the bottom markers those in aggregateMatches
            markersInBackOfRange.RemoveMatching(aggregateMatches);
            // A non-null backAdjusted means group results are tracked, so the back is masked by
            // those instead of the merged set.
            if (backAdjusted != null)
            {
                // Masking by group results lets a layer's markers through even where the merged
                // set already overlaps them.
                markersInBackOfRange.RemoveOverlapping(backAdjusted);
                frontAdjusted = MarkerResults.Merge(frontAdjusted, markersInBackOfRange);
                if (expression.RepresentsGroup)
                {
                    // Group markers of this layer are added so lower layers are masked by them as
                    // well.
                    IMarkerResults altresults=bottom.Find(ScoreAction.NONE, period, relation, expression.Group);
                    backAdjusted = MarkerResults.Merge(backAdjusted, altresults);
                }

            }
            else
            {
                // Without a group, the back is masked by everything merged so far.
                markersInBackOfRange.RemoveOverlapping(frontAdjusted);
                frontAdjusted = MarkerResults.Merge(frontAdjusted, markersInBackOfRange);
            }

        }

        /// <summary>
        /// Fires when a Marker is added. 
        /// </summary>
        public override event EventHandler<MarkerEventArgs> MarkerAdded
        {
            add
            {
                EventHandler<MarkerEventArgs> handler = m_markerAdded;
                EventHandler<MarkerEventArgs> assumed;
                do
                {
                    assumed = handler;
                    EventHandler<MarkerEventArgs> combined =
                            (EventHandler<MarkerEventArgs>)Delegate.Combine(assumed, value);
                    handler =
                            System.Threading.Interlocked.CompareExchange<EventHandler<MarkerEventArgs>>(
                                    ref m_markerAdded, combined, assumed);
                } while (handler != assumed);
            }
            remove
            {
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

        public override MarkerKey[] Keys
        {
            // Keys of both layers are combined by Markers.Keys rather than one layer replacing the
            // other.
            get { return Markers.Keys(m_front.Keys, m_back.Keys); }
        }

        /// <summary>
        /// Finds Markers; with ScoreAction.NONE every layer masks the layer behind it.
        /// </summary>
        public override IMarkerResults Find(ScoreAction action, Period period, Period.Relation relation, Expression expression)
		{
            if (action == ScoreAction.NONE)
            {
                IMarkerResults frontAdjustedMarkers = null;
                IMarkerResults backAdjustedMarkers = null;
                IMarkerResults aggregateMarkers = null;

                //we do this on each "layer" of perspectives
                for (Int32 i = 0; i < m_list.Count - 1; i++)
                {
                    IPerspective front = m_list[i];
                    // The first pass seeds the results from the frontmost layer; later passes only
                    // add its scored markers.
                    if (frontAdjustedMarkers == null)
                    {
                        frontAdjustedMarkers = front.Find(ScoreAction.NONE, period, relation, expression);
                        // The group query is made only for group expressions, so
                        // backAdjustedMarkers stays null otherwise.
                        if (expression.RepresentsGroup)
                        {
                            backAdjustedMarkers = front.Find(ScoreAction.NONE, period, relation, expression.Group);
                        }
                        aggregateMarkers = front.Find(ScoreAction.SCORE, period, relation, expression);
                    }
                    else
                    {
                        aggregateMarkers = MarkerResults.Merge(aggregateMarkers, front.Find(ScoreAction.SCORE, period, relation, expression));
                    }
                    IPerspective bottom = m_list[i + 1]; // the next downstream layer is masked by this one.

                    ScrubResultsFromPerspectives(period, relation, expression, front, bottom, aggregateMarkers, ref frontAdjustedMarkers, ref backAdjustedMarkers);
                }
                return frontAdjustedMarkers;
            }
            else
            {
                // Other actions use the two-layer merge over front and back, not the flattened
                // list.
                return Find(period, relation, expression);
            }
		}

        /// <summary>
        /// Returns a (forward) iterator of Markers that "starts" at the given time
        /// </summary>
        public override IMarkerIterator NextIteratorAt(ScoreAction action,  Expression expression, DateTime time)
		{
			// Iteration is built on this view's own Find, so it sees the masked results.
			return Iterator.nexts(this, action, expression, time);
		}
		
		/// <summary>
		/// Returns a (reverse) iterator of Markers that "starts" at the given time
		/// </summary>
		public override IMarkerIterator PreviousIteratorAt(ScoreAction action,  Expression expression, DateTime time)
		{
			return Iterator.prevs(this, action, expression, time);
		}
		
		/// <summary>
		/// Returns true if the background thread used to load the cache from disk has completed.
		/// </summary>
		public override bool HasLoaded
		{
			// Loaded only when both layers are, including every nested layer.
			get { return m_front.HasLoaded && m_back.HasLoaded;}
		}
	
		/// <summary>
		/// Terminates the association between this LayeredPerspective and it's <see cref="Bucket"/>.
		/// </summary>
		public override void Close()
		{
			// Detaches only this view's handlers; the layers themselves are left open.
			m_front.MarkerAdded -= OnFrontMarkerAdded;
			m_front.MarkerDeleted -= OnFrontMarkerDeleted;
			
			m_back.MarkerAdded -= OnBackMarkerAdded;
			m_back.MarkerDeleted -= OnBackMarkerDeleted;			
		}
    }
}
