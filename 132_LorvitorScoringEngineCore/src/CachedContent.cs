/*
 * Caches markers loaded from an IMarkerQuery in an EventContainer and records in _periods the time
 * ranges whose content is held in full. Synchronize clears a range, queries the source outside the
 * lock, then adds the result and marks the range as covered. Every other mutation bumps a version
 * counter, and Synchronize drops its result when the counter has moved, because the cache changed
 * while the query ran. Reads of the container take the same lock.
 */
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
    public class CachedContent
    {
        private object Padlock = new object();
        private Periods _periods = new Periods();
        private IMarkerSet _content = new EventContainer();
        /// <summary>
        /// Incremented by Invalidate, Clear, Remove and Add but not by Synchronize, so only outside
        /// changes make a pending Synchronize give up.
        /// </summary>
        private int _version;

        public void Synchronize(IMarkerQuery query, Period period)
        {
            if (period.IsEmpty)
                return;

            Period invalid;
            int version;
            //Lock the content while clearing it,
            lock (Padlock)
            {
                //lock nr. 1
                invalid = _content.Invalidate(period);
                // The invalidated period can extend past the requested one, so the whole returned
                // range is marked unsynchronized and queried again.
                _periods.Subtract(invalid);
                version = _version;
            }

            // Runs without the lock so a slow query does not block readers and writers of the
            // cache.
            var result = query.Find(invalid, Period.Relation.Overlaps, Expression.All);

            //and restore it again when done... is more desired than multiple lookups now and again or 
            //even much worse clearing what we have every so often
            lock(Padlock)
            {
                //lock nr. 2
                // Content changed while the query ran; leave the region unsynchronized.
                if (version != _version)
                    return;
                foreach (var marker in result.ToMarkers())
                    _content.Add(marker);
                // Marked as covered only after its markers are stored, so IsSynchronizedIn never
                // reports a range whose content is still missing.
                _periods.OrWith(invalid);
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

        public void Add(Marker marker)
        {
            lock(Padlock)
            {
                _content.Add(marker);
                _version++;
                // A single added marker marks its own period as synchronized.
                _periods.OrWith(marker.Period);
            }
        }

        public IFindResult FindAny(Period period, Period.Relation relation, Expression expression)
        {
            lock(Padlock)
            {
                return _content.Find(period, relation, expression);
            }
        }

        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            lock(Padlock)
            {
                return _content.Find(period, relation, expression);
            }
        }

        public bool IsSynchronizedIn(Period period)
        {
            if (period.IsEmpty)
                return true;
            // An empty period counts as synchronized. Otherwise the period must lie within one of
            // the recorded synchronized periods.
            return period.IsRelatedToAnyOf(_periods, Period.Relation.LiesWithin);
        }
    }
}
