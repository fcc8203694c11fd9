/*
 * Keeps markers in two sets: one for markers that are present and one for markers that have been
 * removed, so a removal is recorded instead of dropped. Add and Remove change the sets under a
 * shared lock and raise their events only after the lock is released, so handlers run without
 * holding it. Find picks a set by the requested action, while the iterators and MarkerKeys read
 * only the present set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace Lorvitor.ScoringEngine.Core {
    public class MarkerContainer : IMarkerContainer {


        public event EventHandler<MarkerEventArgs> MarkerAdded;
        public event EventHandler<MarkerEventArgs> MarkerDeleted;
        public event EventHandler<MarkerEventArgs> MarkerModified;
        public event EventHandler Cleared;

        /// <summary>
        /// IsEmpty, Add, Remove, MarkerKeys and Find take this lock around their use of the two
        /// sets.
        /// </summary>
        private object ContainerLock = new object();

        private IMarkerSet _added;
        private IMarkerSet _removed;

        #region Construction

        public MarkerContainer() {
            InitializeContent();
        }

        /// <summary>
        /// The constructor and Clear both call this. Replacing both sets with new empty ones
        /// discards present and removed markers together.
        /// </summary>
        private void InitializeContent() {
            _added = new EventContainer();
            _removed = new EventContainer();
        }

        #endregion

        /// <summary>
        /// This is true only when nothing is present and nothing has been recorded as removed, so a
        /// container whose markers were all removed is not empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                lock (ContainerLock)
                {
                    return _added.IsEmpty && _removed.IsEmpty;
                }
            }
        }

        public bool IsReadOnly { get; set; }

        public void Add(Marker marker) {

            lock (ContainerLock) {
                _added.Add(marker);
            }

            if (MarkerAdded != null) {
                MarkerAdded(this, new MarkerEventArgs(marker));
            }
        }

        public void Add(IEnumerable<Marker> markers) {
            foreach (Marker marker in markers) Add(marker);
        }

        /// <summary>
        /// The marker moves from the present set to the removed set. With raiseEvent false the move
        /// still happens, but MarkerDeleted is not raised.
        /// </summary>
        public void Remove(Marker marker, bool raiseEvent) {

            lock (ContainerLock) {
                _added.Remove(marker);
                _removed.Add(marker);
            }

            if (!raiseEvent) return;
            
            if (MarkerDeleted != null) MarkerDeleted(this, new MarkerEventArgs(marker));
        }

        public void Remove(Marker marker) {
            Remove(marker, true);
        }

        /// <summary>
        /// Clear swaps in fresh sets and then raises Cleared; MarkerDeleted is not raised for the
        /// discarded markers.
        /// </summary>
        public void Clear() {
            InitializeContent();

            if (Cleared != null) {
                Cleared(this, new EventArgs());
            }
        }

        /// <summary>
        /// Reports keys of present markers only; removed markers are not included.
        /// </summary>
        public MarkerKey[] MarkerKeys
        {
            get
            {
                lock (ContainerLock)
                {
                    return _added.Keys;
                }
            }
        }

        #region IMarkerQuery Members

        public void Close() { }

        #endregion

        #region IFinder Members

        public IFindResult Find(Period period, Period.Relation relation, Expression expression) { 
            return Find(ScoreAction.Add, new Periods(period), relation, expression);
        }

        /// <summary>
        /// ScoreAction.Add searches present markers and ScoreAction.Remove searches removed ones;
        /// any other value throws ArgumentOutOfRangeException. The search itself runs while the
        /// lock is held.
        /// </summary>
        public IFindResult Find(ScoreAction action, Periods periods, Period.Relation relation, Expression expression) {

            IFinder finder = null;

            lock (ContainerLock) {
                switch (action) {
                    case ScoreAction.Add: 
                        finder = _added;
                        break;
                    case ScoreAction.Remove:
                        finder = _removed;
                        break;
                    default: throw new ArgumentOutOfRangeException("action");
                }

                return finder.Find(periods, relation, expression);
            }
        }

        #endregion

        #region IIterator Members

        /// <summary>
        /// Searches only present markers, without taking the lock.
        /// </summary>
        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time) {
            return _added.NextIteratorAt(expression, time);
        }

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time) {
            return _added.PreviousIteratorAt(expression, time);
        }


        /// <summary>
        /// Always true, so callers treat this container as fully loaded.
        /// </summary>
        public bool HasLoaded {
            get { return true; }
        }

        #endregion

        #region IModified Members

        /// <summary>
        /// Always true for any date, so callers always treat the content as changed.
        /// </summary>
        public bool ModifiedSince(DateTime date) {
            return true;
        }
        #endregion
    }
}
