/*
 * Serves device-scored markers held in one in-memory MarkerContainer through the IDeviceEvents
 * interface. Load tags each incoming marker with a shared device scoring key and bulk-adds the
 * markers. The handlers wired in the constructor relay the container's added, deleted and modified
 * notifications to this object's subscribers, except while that bulk add runs. Iterator and Find
 * queries go straight to the container, and multi-period Find results are folded into the first
 * period's result. Dispose detaches the relay handlers.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.RecordingServerCore
{
    public class LorvitorCloudDeviceEvents : IDeviceEvents
    {
        public LorvitorCloudDeviceEvents()
        {
            // Subscribed before any markers exist, so every later container change passes through
            // the relay handlers; Dispose removes these same three handlers.
            Container.MarkerAdded += OnMarkerAdded;
            Container.MarkerDeleted += OnMarkerDeleted;
            Container.MarkerModified += OnMarkerModified;
            // Every marker passed to Load gets this one key, so all loaded markers share the same
            // device scoring identity.
            ScoringKey = new ScoringKey(string.Empty, "Device Scoring", ScoringType.Device);
        }

        protected ScoringKey ScoringKey;

        protected MarkerContainer Container = new MarkerContainer();

        public bool Initialize(IRecordingStorage storage)
        {
            return true;
        }

        public void Load(IEnumerable<Marker> markers)
        {
            foreach (var marker in markers)
            {
                // Stamped before the markers enter the container, so they already carry the key
                // when stored.
                marker.Properties.ScoringKey = ScoringKey;
            }

            // While the flag is set, container notifications raised during the bulk add are
            // dropped, so subscribers get no per-marker MarkerAdded events for a load; EndUpdate
            // turns forwarding back on.
            BeginUpdate();
            Container.Add(markers);
            EndUpdate();
        }

        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            return Container.NextIteratorAt(expression, time);
        }

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            return Container.PreviousIteratorAt(expression, time);
        }

        /// <summary>
        /// Single-period overload that always uses ScoreAction.AnyMatching.
        /// </summary>
        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            return Find(ScoreAction.AnyMatching, new Periods(period), relation, expression);
        }

        /// <summary>
        /// Runs one container query per period, then merges each later result into the first with
        /// DirtyMergeWith. The returned object is the first period's result after merging; for
        /// three periods, result 1 absorbs results 2 and 3. With no periods the loop never runs and
        /// null is returned.
        /// </summary>
        public IFindResult Find(ScoreAction action, Periods periods, Period.Relation relation, Expression expression)
        {
            IFindResult findResult = null;
            IFindResult[] findResults = periods.Select(p => Container.Find(action, p, relation, expression)).ToArray();

            foreach (IFindResult localFindResult in findResults)
            {
                if (findResult == null)
                {
                    findResult = localFindResult;
                }
                else
                {
                    findResult.DirtyMergeWith(localFindResult);
                }
            }
            return findResult;
        }

        public bool HasLoaded => true;

        public MarkerKey[] MarkerKeys => Container.MarkerKeys;

        public event EventHandler Cleared;

        public event EventHandler FailedToClear;

        public event EventHandler<MarkerEventArgs> MarkerAdded;

        public event EventHandler<MarkerEventArgs> MarkerDeleted;

        public event EventHandler<MarkerModifiedEventArgs> MarkerModified;

        /// <summary>
        /// True only between BeginUpdate and EndUpdate inside Load; while it is true, all three
        /// relay handlers ignore container notifications.
        /// </summary>
        private bool _inUpdate = false;

        private void BeginUpdate()
        {
            _inUpdate = true;
        }

        private void EndUpdate()
        {
            _inUpdate = false;
        }

        /// <summary>
        /// Re-raises the event with this object as sender, so subscribers see the device events
        /// object rather than the inner container.
        /// </summary>
        void OnMarkerDeleted(object sender, MarkerEventArgs e)
        {
            if (_inUpdate == false)
            {
                MarkerDeleted?.Invoke(this, e);
            }
        }

        void OnMarkerAdded(object sender, MarkerEventArgs e)
        {
            if (_inUpdate == false)
            {
                MarkerAdded?.Invoke(this, e);
            }
        }

        void OnMarkerModified(object sender, MarkerModifiedEventArgs e)
        {
            if (_inUpdate == false)
            {
                MarkerModified?.Invoke(this, e);
            }
        }

        /// <summary>
        /// Only unhooks the handlers; the markers already in the container are left in place.
        /// </summary>
        public void Dispose()
        {
            Container.MarkerAdded -= OnMarkerAdded;
            Container.MarkerDeleted -= OnMarkerDeleted;
            Container.MarkerModified -= OnMarkerModified;
        }

        public void Close()
        {
        }
    }
}
