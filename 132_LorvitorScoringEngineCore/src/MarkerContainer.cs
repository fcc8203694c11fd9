/*
 * Keeps markers in two sets, one for current markers and one for removed ones, and answers queries
 * against them. Add, Remove and Modify update the sets under one shared lock and raise their event
 * only after the lock is released, so handlers run outside it. Remove and Modify move the old
 * marker into the removed set instead of discarding it. Find picks a set by score action, while id
 * lookups, keys and the iterator methods read only the current set.
 */
using System;
using System.Collections.Generic;

using Lorvitor.ComponentModel;


namespace Lorvitor.ScoringEngine.Core
{
    public class MarkerContainer : IMarkerContainer, IMarkerQuery, IClearable, IFinder
    {
        /// <summary>
        /// _added holds the markers currently present, and _removed collects every marker taken out
        /// by Remove or Modify.
        /// </summary>
        protected IMarkerSet _added;
        protected IMarkerSet _removed;

        public event EventHandler<MarkerEventArgs> MarkerAdded;
        public event EventHandler<MarkerEventArgs> MarkerDeleted;
        public event EventHandler<MarkerModifiedEventArgs> MarkerModified;
        public event EventHandler Cleared;
        public event EventHandler FailedToClear;

        /// <summary>
        /// One lock shared by the locking members, so that moving a marker between the two sets
        /// happens as a single step.
        /// </summary>
        private readonly Object _containerLock = new Object();

        public MarkerContainer()
        {
            InitializeContent();
        }

        /// <summary>
        /// Replaces both sets with new EventContainer instances. Because Clear also calls this
        /// virtual method, an override changes what both construction and Clear produce.
        /// </summary>
        protected virtual void InitializeContent()
        {
            _added = new EventContainer();
            _removed = new EventContainer();
        }

        public Boolean IsEmpty
        {
            get
            {
                lock (_containerLock)
                {
                    // Reports empty only when neither set holds anything, so a container whose
                    // markers were all removed still reports non-empty.
                    return _added.IsEmpty && _removed.IsEmpty;
                }
            }
        }

        public Boolean IsReadOnly { get; set; }

        public virtual void Add(Marker marker)
        {
            lock (_containerLock)
            {
                _added.Add(marker);
            }

            // Copying the delegate to a local before the null check keeps a handler that
            // unsubscribes between the check and the call from causing a null call.
            var handler = MarkerAdded;
            if (handler != null) handler(this, new MarkerEventArgs(marker));
        }

        /// <summary>
        /// Adds one marker at a time through the virtual Add, so each marker takes the lock
        /// separately and raises its own MarkerAdded event.
        /// </summary>
        public void Add(IEnumerable<Marker> markers)
        {
            foreach (Marker marker in markers)
            {
                Add(marker);
            }
        }

        public virtual void Remove(Marker marker, Boolean raiseEvent=true)
        {
            lock (_containerLock)
            {
                _added.Remove(marker);
                _removed.Add(marker);
            }

            // Passing false only suppresses MarkerDeleted, and the marker has already moved to the
            // removed set.
            if (!raiseEvent)
            {
                return;
            }
            
            var handler = MarkerDeleted;
            if (handler != null) handler(this, new MarkerEventArgs(marker));
        }

        public void Modify(Marker markerBeforeModification, Marker markerAfterModification)
        {
            lock (_containerLock)
            {
                // The old version goes to the removed set and the new one to the current set
                // inside one lock, so locked readers never see the change half done.
                _added.Remove(markerBeforeModification);
                _removed.Add(markerBeforeModification);
                _added.Add(markerAfterModification);
            }

            var handler = MarkerModified;
            // The event arguments take the new marker first and the old one second.
            if (handler != null) handler(this, new MarkerModifiedEventArgs(markerAfterModification, markerBeforeModification));
        }

        public virtual void Clear()
        {
            // Clears by building new sets rather than emptying the old ones.
            InitializeContent();

            var handler = Cleared;
            if (handler != null) handler(this, EventArgs.Empty);
        } 

        public MarkerKey[] MarkerKeys
        {
            get
            {
                lock (_containerLock)
                {
                    return _added.Keys;
                }
            }
        }

        public void Close()
        {
            // intentionally does nothing.
        }

        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            // Single-period shortcut that searches only the current markers.
            return Find(ScoreAction.Added, new Periods(period), relation, expression);
        }

        public IFindResult Find(ScoreAction action, Periods periods, Period.Relation relation, Expression expression)
        {
            Periods periodsToFind = periods;

            lock (_containerLock)
            {
                // Unknown and AnyMatching are treated like Added and search the current set. Any
                // other value falls out of the switch and throws after the lock is released.
                switch (action)
                {
                    case ScoreAction.Added:
                    case ScoreAction.Unknown: case ScoreAction.AnyMatching:
                        return _added.Find(periodsToFind, relation, expression);

                    case ScoreAction.Removed:
                        return _removed.Find(periodsToFind, relation, expression);
                }
            }

            throw new ArgumentOutOfRangeException("action");
        }

        public Marker GetMarkerWithId(String markerId)
        {
            lock (_containerLock)
            {
                return _added.GetMarkerWithId(markerId);
            }
        }

        public Boolean MarkerExists(String markerId)
        {
            // True only when a current marker has the id, because removed markers are not
            // searched.
            return GetMarkerWithId(markerId) != null;
        }

        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            return _added.NextIteratorAt(expression, time);
        }

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            return _added.PreviousIteratorAt(expression, time);
        }

        public bool HasLoaded
        {
            // Always reports loaded.
            get { return true; }
        }
    }
}
