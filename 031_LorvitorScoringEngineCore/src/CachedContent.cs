using BraneRix.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
    /// <summary>
    /// Handles adding and lookup for all markers for a given time period.
    /// This is used for the cached content that is returned for commands.
    /// The merged cache does NOT resolve expression matching, and it doesn't have 
    /// any expectation that a Remove will remove the time from the periods.
    /// </summary>
    public class CachedContent
    {
        /// <summary>
        /// Synchronize the cached data with a new query for the given time period. 
        /// In this way, we limit the number of times a command is sent to the 
        /// underlying marker services. 
        /// </summary>
        public void Synchronize(IMarkerQuery query, Period period)
        {
            // An empty period needs no query and leaves the cache and its covered periods
            // unchanged.
            if(period.IsEmpty) return;
            Period invalidated;
            int version;
            lock (Padlock)
            {
                // Invalidate returns the union of the requested period with every period it
                // removed, so the query below refills whole markers and not just the clipped
                // range.
                invalidated = _content.Invalidate(period);
                _periods.Subtract(invalidated);
                version = _version;
            }

            // The query runs outside the lock so a slow source does not block readers; the region
            // stays out of the covered periods until the results are added.
            var result = query.Find(invalidated, Period.Relation.Overlap, Expression.All);

            lock (Padlock)
            {
                // Content changed while the query ran; leave the region uncovered.
                if (version != _version) return;
                foreach (var marker in result.ToMarkers())
                {
                    _content.Add(marker);
                }
                // The region counts as synchronized again only after its markers are in the
                // content.
                _periods.OrWith(invalidated);
            }
        }

        public void Invalidate(Period period)
        {
            lock (Padlock)
            {
                var invalidated = _content.Invalidate(period);
                _periods.Subtract(invalidated);
                _version++;
            }
        }

        internal void Clear()
        {
            lock (Padlock)
            {
                _periods = new Periods();
                _content = new EventContainer();
                _version++;
            }
        }

        public void Remove(Marker marker)
        {
            lock (Padlock)
            {
                _content.Remove(marker);
                _version++;
            }
        }

        private object Padlock = new object();
        private Periods _periods = new Periods();
        private IMarkerSet _content = new EventContainer();
        private int _version;

        public void Add(Marker marker)
        {
            lock (Padlock)
            {
                _content.Add(marker);
                _version++;
                // A single added marker also marks its own period as covered, so IsSynchronizedIn
                // can answer true for it without a query.
                _periods.OrWith(marker.Period);
            }
        }

        public IFindResult FindAny(Period period, Period.Relation relation, Expression expression)
        {
            IFindResult findResult;
            lock (Padlock)
            {
                findResult = _content.Find(period, relation, expression);
            }
            return findResult;
        }

        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            IFindResult findResult;
            lock (Padlock)
            {
                findResult = _content.Find(period, relation, expression);
            }
            return findResult;
        }

        public bool IsSynchronizedIn(Period period)
        {
            // An empty period always counts as synchronized.
            if (period.IsEmpty) return true;
            lock (Padlock)
            {
                return period.IsRelatedToAnyOf(_periods, Period.Relation.CoverOrLess);
            }
        }
    }
}
