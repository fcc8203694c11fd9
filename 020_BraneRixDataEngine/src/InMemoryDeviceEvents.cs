/*
 * Wraps an array of device events as markers in a MarkerContainer and exposes them through
 * IDeviceEvents, re-raising the container's add, delete and modify events with this object as the
 * sender. Iterator and Find queries go to the container; a Find over several periods runs one
 * container search per period and merges the results into the first one. HasLoaded and Initialize
 * report success at once because the data is already in memory. Dispose detaches the forwarding
 * handlers from the container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.DataEngine
{
    public class InMemoryDeviceEvents : IDeviceEvents
    {
        protected ScoringKey ScoringKey;
        protected MarkerContainer Container = new MarkerContainer();
        protected DateTime LastModified = DateTime.Now;

        public InMemoryDeviceEvents(DeviceEvent[] events)
        {
            // The handlers are attached before the initial Add, so the forwarding is already in
            // place when the container is first filled.
            Container.MarkerAdded += OnMarkerAdded;
            Container.MarkerDeleted += OnMarkerDeleted;
            Container.MarkerModified += OnMarkerModified;

            // One key with an empty id and the Objective scoring type tags every marker converted
            // from the constructor's events.
            ScoringKey = new ScoringKey(String.Empty, "Device Scoring", ScoringType.Objective);
            Container.Add(events.ToMarkers(ScoringKey));
        }

        void OnMarkerDeleted(object sender, MarkerEventArgs e)
        {
            // The null check makes forwarding a no-op when nobody has subscribed; subscribers see
            // this object as the sender, not the container.
            if (MarkerDeleted != null)
                MarkerDeleted(this, e);
        }

        void OnMarkerAdded(object sender, MarkerEventArgs e)
        {
            if (MarkerAdded != null)
                MarkerAdded(this, e);
        }
        void OnMarkerModified(object sender, MarkerModifiedEventArgs e)
        {
            if (MarkerModified != null)
                MarkerModified(this, e);
        }

        /// <summary>
        /// Only the event wiring is undone; the container and its markers stay in place.
        /// </summary>
        public void Dispose()
        {
            Container.MarkerAdded -= OnMarkerAdded;
            Container.MarkerDeleted -= OnMarkerDeleted;
            Container.MarkerModified -= OnMarkerModified;
        }

        /// <summary>
        /// LastModified is set once at construction and never updated, so this is true only for
        /// dates before the object was created.
        /// </summary>
        public bool ModifiedSince(DateTime date)
        {
            return LastModified > date;
        }

        public event EventHandler<MarkerEventArgs> MarkerAdded;
        public event EventHandler<MarkerEventArgs> MarkerDeleted;
        public event EventHandler<MarkerModifiedEventArgs> MarkerModified;
        public event EventHandler Cleared;
        public event EventHandler FailedToClear;

        public bool HasLoaded
        {
            get { return true; }
        }

        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            return Container.NextIteratorAt(expression, time);
        }

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            return Container.PreviousIteratorAt(expression, time);
        }

        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            // A single period is treated as a one-element Periods set searched with AnyMatching.
            return Find(ScoreAction.AnyMatching, new Periods(period), relation, expression);
        }

        public IFindResult Find(ScoreAction action, Periods periods, Period.Relation relation, Expression expression)
        {
            // With an empty Periods set no search runs and the result stays null, so callers can
            // receive null.
            IFindResult result = null;

            IEnumerable<IFindResult> results = periods.Select(p => Container.Find(action, p, relation, expression));
            foreach(IFindResult r in results)
            {
                if (result == null)
                    result = r;
                else
                    result.DirtyMergeWith(r);
            }

            return result;
        }

        public IFindResult Find(ScoreAction action, Period period, Period.Relation relation, Expression expression)
        {
            return Container.Find(action, period, relation, expression);
        }

        public MarkerKey[] MarkerKeys { get { return Container.MarkerKeys; } }

        public void Close()
        {
            
        }

        public bool Initialize(IRecordingStorage storage)
        {
            return true;
        }
    }
}
