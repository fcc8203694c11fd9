/*
 * Wraps a marker container that a loader creates only on first access for one scoring id. Every
 * member that touches the container takes PadLock and calls LoadIfNotLoaded, so Load runs once
 * even under concurrent callers. The loaded container's events are raised again with their
 * original sender. The base class always reports itself read-only and throws when that is set; the
 * writable subclass makes the flag a settable property.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine
{
    public class LoadOnDemandMarkers : IMarkerContainer
    {
        private readonly IMarkerLoader _loader;
        /// <summary>
        /// Null until the first access that loads it; HasLoaded reads only this field and never
        /// causes a load.
        /// </summary>
        private IMarkerContainer _container;
        private readonly long _scoringId;
        private object PadLock = new object();


        public LoadOnDemandMarkers(IMarkerLoader loader, long scoringId)
        {
            _loader = loader;
            _scoringId = scoringId;
        }


        protected IMarkerContainer Container
        {
            get
            {
                lock (PadLock)
                {
                    LoadIfNotLoaded();
                    return _container;
                }
            }
        }


        /// <summary>
        /// Must be called while PadLock is held. The event handlers are attached only on the first
        /// load, so they are never attached twice.
        /// </summary>
        private void LoadIfNotLoaded()
        {
            if (_container == null)
            {
                _container = _loader.Load(_scoringId);
                _container.MarkerAdded += OnMarkerAdded;
                _container.MarkerDeleted += OnMarkerDeleted;
                _container.MarkerModified += OnMarkerModified;
                _container.Cleared += OnCleared;
                _container.FailedToClear += OnFailedToClear;
            }
        }


        private void OnMarkerDeleted(object sender, MarkerEventArgs e)
        {
            MarkerDeleted?.Invoke(sender, e);
        }


        private void OnMarkerAdded(object sender, MarkerEventArgs e)
        {
            MarkerAdded?.Invoke(sender, e);
        }


        private void OnMarkerModified(object sender, MarkerModifiedEventArgs e)
        {
            MarkerModified?.Invoke(sender, e);
        }


        private void OnCleared(object sender, EventArgs e)
        {
            Cleared?.Invoke(sender, e);
        }


        private void OnFailedToClear(object sender, EventArgs e)
        {
            FailedToClear?.Invoke(sender, e);
        }


        public event EventHandler<MarkerEventArgs> MarkerAdded;
        public event EventHandler<MarkerEventArgs> MarkerDeleted;
        public event EventHandler<MarkerModifiedEventArgs> MarkerModified;
        public event EventHandler Cleared;
        public event EventHandler FailedToClear;


        public bool HasLoaded
        {
            get { lock (PadLock) return _container != null; }
        }


        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            lock (PadLock)
            {
                LoadIfNotLoaded();
                return _container.NextIteratorAt(expression, time);
            }
        }


        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            lock (PadLock)
            {
                LoadIfNotLoaded();
                return _container.PreviousIteratorAt(expression, time);
            }
        }


        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            // A single-period search is wrapped in Periods and counted as ScoreAction.Added.
            return Find(ScoreAction.Added, new Periods(period), relation, expression);
        }


        public IFindResult Find(ScoreAction action, Periods periods, Period.Relation relation, Expression expression)
        {
            lock (PadLock)
            {
                LoadIfNotLoaded();
                var result = _container.Find(action, periods, relation, expression);

                return result;
            }
        }


        public Marker GetMarkerWithId(string markerId)
        {
            lock (PadLock)
            {
                LoadIfNotLoaded();
                return _container.GetMarkerWithId(markerId);
            }
        }


        public MarkerKey[] MarkerKeys
        {
            get
            {
                lock (PadLock)
                {
                    LoadIfNotLoaded();
                    return _container.MarkerKeys;
                }
            }
        }


        public virtual void Close()
        {
            //
            //Method intentionally left empty.
            //
        }


        public bool IsEmpty
        {
            get
            {
                lock (PadLock)
                {
                    LoadIfNotLoaded();
                    return _container.IsEmpty;
                }
            }
        }


        /// <summary>
        /// Always reads true here; the setter throws InvalidOperationException.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get { return true; }
            set { throw new InvalidOperationException("Setting read only on load-on-demand is invalid"); }
        }


        public void Add(Marker marker)
        {
            lock (PadLock)
            {
                LoadIfNotLoaded();
                _container.Add(marker);
            }
        }


        public void Remove(Marker marker, bool notify)
        {
            lock (PadLock)
            {
                LoadIfNotLoaded();
                _container.Remove(marker, notify);
            }
        }


        public void Modify(Marker markerBeforeModification, Marker markerAfterModification)
        {
            lock (PadLock)
            {
                LoadIfNotLoaded();
                _container.Modify(markerBeforeModification, markerAfterModification);
            }
        }


        public void Clear()
        {
            lock (PadLock)
            {
                LoadIfNotLoaded();
                _container.Clear();
            }
        }


        /// <summary>
        /// Always returns true, whatever date is passed.
        /// </summary>
        public virtual bool ModifiedSince(DateTime date)
        {
            return true;
        }
    }

    public class LoadOnDemandWritableMarkers : LoadOnDemandMarkers
    {
        public LoadOnDemandWritableMarkers(IMarkerLoader loader, long scoringId) :
            base(loader, scoringId)
        {
        }


        public override bool ModifiedSince(DateTime date)
        {
            return true;
        }


        public override void Close()
        {
            //
            //Method intentionally left empty.
            //
        }


        /// <summary>
        /// Auto-property, so it starts false and can be set freely, unlike the base class.
        /// </summary>
        public override bool IsReadOnly { get; set; }
    }
}
