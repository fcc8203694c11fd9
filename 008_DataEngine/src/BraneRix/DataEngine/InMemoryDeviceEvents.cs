/*
 * Serves a fixed set of device events as markers held in memory. The constructor converts them
 * into a MarkerContainer under one person scoring key, and the iterators, find calls and marker
 * keys all delegate to that container. Container add and delete notifications are re-raised with
 * this object as sender unless the block flag is set. Dispose detaches from the container's
 * events.
 */
using System;
using System.Linq;
using BraneRix.ComponentModel;
using System.Collections.Generic;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.DataEngine
{
    public class InMemoryDeviceEvents : IClearable, IDeviceEvents, IFinder, IMarkerQuery, IDisposable
    {
        /// <summary>
        /// While true, container add and delete notifications are not forwarded; ReAddMarkers sets
        /// it around its adds.
        /// </summary>
        private bool block = false;
        private void block_Set()
        {
            block = true;
        }
        private void block_Release()
        {
            block = false;
        }

        /// <summary>
        /// No outside handler can be attached yet, so loading the initial markers raises nothing on
        /// this object; the container field is initialised before this body runs.
        /// </summary>
        public InMemoryDeviceEvents(DeviceEvent[] events)
        {
            _container.MarkerAdded += new EventHandler<MarkerEventArgs>(_container_MarkerAdded);
            _container.MarkerDeleted += new EventHandler<MarkerEventArgs>(_container_MarkerDeleted);
            _container.MarkerModified += new EventHandler<MarkerEventArgs>(_container_MarkerModified);
            _scoringKey = new ScoringKey(string.Empty, StringTable.GetString(-1347876689), ScoringType.Person);
            _container.Add(events.ToMarkers(_scoringKey));
        }

        /// <summary>
        /// Returns true for any location, since the markers were fixed at construction.
        /// </summary>
        public bool Initialize(RecordingLocation location)
        {
            try
            {
                return true;
            }
            catch
            {
            }
            return false;
        }

        void ReAddMarkers(IEnumerable<Marker> removed)
        {
            block_Set();
            foreach (Marker removeMarker in removed)
            {
                removeMarker.Properties.ScoringKey = this._scoringKey;
                _container.Add(removeMarker);
            }
            block_Release();
        }

        /// <summary>
        /// Forwards the container's arguments unchanged, with this object as sender.
        /// </summary>
        void _container_MarkerDeleted(object sender, MarkerEventArgs e)
        {
            if (!block && MarkerDeleted != null)
                MarkerDeleted(this, e);
        }

        void _container_MarkerAdded(object sender, MarkerEventArgs e)
        {
            if (!block && MarkerAdded != null)
                MarkerAdded(this, e);
        }

        void _container_MarkerModified(object sender, MarkerEventArgs e)
        {
        }

        public void Dispose()
        {
            // Unsubscribing with a new delegate works because delegates for the same method and
            // target compare equal. The markers stay in the container.
            _container.MarkerAdded -= new EventHandler<MarkerEventArgs>(_container_MarkerAdded);
            _container.MarkerDeleted -= new EventHandler<MarkerEventArgs>(_container_MarkerDeleted);
            _container.MarkerModified -= _container_MarkerModified;
        }

        public event EventHandler<MarkerEventArgs> MarkerAdded;
        public event EventHandler<MarkerEventArgs> MarkerDeleted;
        public event EventHandler<MarkerEventArgs> MarkerModified;
        public event EventHandler Cleared;

        #region IDeviceEvents Members

        protected MarkerContainer _container = new MarkerContainer();
        protected DateTime _lastModifed = DateTime.Now;
        /// <summary>
        /// Always true, as every marker is loaded in the constructor.
        /// </summary>
        public bool HasLoaded { get { return true; } }

        /// <summary>
        /// True only for dates strictly before the creation time. Nothing here updates that time.
        /// </summary>
        public bool ModifiedSince(DateTime date)
        {
            return this._lastModifed > date;
        }

        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            return _container.NextIteratorAt(expression, time);
        }

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            return _container.PreviousIteratorAt(expression, time);
        }

        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            return this.Find(ScoreAction.NoScore, new Periods(period), relation, expression);
        }

        public IFindResult Find(ScoreAction action, Periods periods, Period.Relation relation, Expression expression)
        {
            // Queries each period separately and merges every later result into the first one,
            // which is the object returned; with no periods the result is null.
            IFindResult result = null;
            foreach (IFindResult next in periods.Select(period => Find(action, period, relation, expression)))
            {
                if (result == null)
                    result = next;
                else
                    result.DirtyMergeWith(next);
            }
            return result;
        }

        public IFindResult Find(ScoreAction action, Period period, Period.Relation relation, Expression expression)
        {
            return _container.Find(action, period, relation, expression);
        }

        public MarkerKey[] MarkerKeys { get { return _container.MarkerKeys; } }

        protected ScoringKey _scoringKey;
        #endregion

        /// <summary>
        /// Nothing is released here; the container keeps its markers.
        /// </summary>
        public void Close()
        {
        }
    }
}
