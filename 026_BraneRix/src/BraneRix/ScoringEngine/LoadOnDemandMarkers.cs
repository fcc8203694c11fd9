/*
 * Wraps a marker container that is loaded, through the loader and scoring key given at
 * construction, the first time any member needs it. Each query and edit takes SyncRoot, calls
 * EnsureContainer and then forwards to the loaded container, so the load runs once per instance
 * even when several threads make the first call together. Handlers attached to this object's four
 * events are held in its own delegate fields, so subscribers can attach before anything is loaded.
 * Once the container is loaded, its events are relayed to those handlers. IsReadOnly reports true
 * here, and subclasses may override it.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{
    public class LoadOnDemandMarkers : IMarkerContainer
    {
        /// <summary>
        /// Supplies the inner container; only EnsureContainer calls its Load, passing m_ScoringKey.
        /// </summary>
        private readonly IMarkerLoader m_Loader;
        /// <summary>
        /// Null until the first forwarded call; HasLoaded reads this field without causing a load.
        /// </summary>
        private IMarkerContainer m_Container;
        private ScoringKey m_ScoringKey;
        /// <summary>
        /// Guards the null check and assignment in EnsureContainer together with each forwarded
        /// call, so two threads cannot both run the load.
        /// </summary>
        private readonly object SyncRoot = new object();

        /// <summary>
        /// These subscriber lists live here rather than on the inner container, so subscriptions
        /// made before the load still receive relayed events.
        /// </summary>
        private EventHandler<MarkerEventArgs> m_MarkerAdded;
        private EventHandler<MarkerEventArgs> m_MarkerDeleted;
        private EventHandler<MarkerEventArgs> m_MarkerModified;
        private EventHandler m_Cleared;

        public LoadOnDemandMarkers(IMarkerLoader loader, ScoringKey scoringKey)
        {
            m_Loader = loader;
            m_ScoringKey = scoringKey;
        }

        protected IMarkerContainer Container
        {
            get
            {
                lock (SyncRoot)
                {
                    EnsureContainer();
                    return m_Container;
                }
            }
        }

        /// <summary>
        /// Expects SyncRoot to be held, as every caller in this class does. The four subscriptions
        /// are made once, right after the load, because m_Container is never reassigned afterwards,
        /// so no handler is attached twice.
        /// </summary>
        private void EnsureContainer()
        {
            if (m_Container == null)
            {
                m_Container = m_Loader.Load(m_ScoringKey);
                // Added, deleted, modified and cleared events are relayed from the loaded container.
                m_Container.MarkerAdded += Every_Added;
                m_Container.MarkerDeleted += Every_Deleted;
                m_Container.MarkerModified += Every_Modified;
                m_Container.Cleared += Every_Cleared;
            }
        }

        /// <summary>
        /// The relay passes the inner container's sender on unchanged, so subscribers see the
        /// loaded container as the sender, not this wrapper.
        /// </summary>
        private void Every_Deleted(object sender, MarkerEventArgs e)
        {
            if (m_MarkerDeleted != null)
                m_MarkerDeleted(sender, e);
        }

        private void Every_Added(object sender, MarkerEventArgs e)
        {
            if (m_MarkerAdded != null)
                m_MarkerAdded(sender, e);
        }

        private void Every_Modified(object sender, MarkerEventArgs e)
        {
            if (m_MarkerModified != null)
                m_MarkerModified(sender, e);
        }

        private void Every_Cleared(object sender, EventArgs e)
        {
            if (m_Cleared != null)
                m_Cleared(sender, e);
        }

        /// <summary>
        /// Combine and Remove touch only the local field, so subscribing never forces a load.
        /// </summary>
        public event EventHandler<MarkerEventArgs> MarkerAdded
        {
            add { m_MarkerAdded = (EventHandler<MarkerEventArgs>) Delegate.Combine(m_MarkerAdded, value); }
            remove { m_MarkerAdded = (EventHandler<MarkerEventArgs>)Delegate.Remove(m_MarkerAdded, value); }
        }

        public event EventHandler<MarkerEventArgs> MarkerDeleted
        {
            add { m_MarkerDeleted = (EventHandler<MarkerEventArgs>)Delegate.Combine(m_MarkerDeleted, value); }
            remove { m_MarkerDeleted = (EventHandler<MarkerEventArgs>)Delegate.Remove(m_MarkerDeleted, value); }
        }

        public event EventHandler<MarkerEventArgs> MarkerModified
        {
            add { m_MarkerModified = (EventHandler<MarkerEventArgs>)Delegate.Combine(m_MarkerModified, value); }
            remove { m_MarkerModified = (EventHandler<MarkerEventArgs>)Delegate.Remove(m_MarkerModified, value); }
        }

        public event EventHandler Cleared
        {
            add { m_Cleared = (EventHandler)Delegate.Combine(m_Cleared, value); }
            remove { m_Cleared = (EventHandler)Delegate.Remove(m_Cleared, value); }
        }

        /// <summary>
        /// Unlike the other members, this reads the field without calling EnsureContainer, so
        /// checking it never loads.
        /// </summary>
        public bool HasLoaded
        {
            get
            {
                lock (SyncRoot)
                {
                    return m_Container != null;
                }
            }
        }

        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            lock (SyncRoot)
            {
                EnsureContainer();
                return m_Container.NextIteratorAt(expression, time);
            }
        }

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            lock (SyncRoot)
            {
                EnsureContainer();
                return m_Container.PreviousIteratorAt(expression, time);
            }
        }

        /// <summary>
        /// Wraps the single period in a Periods collection and passes ScoreAction.None, then goes
        /// through the locked overload.
        /// </summary>
        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            return Find(ScoreAction.None, new Periods(period), relation, expression);
        }

        public IFindResult Find(ScoreAction action, Periods periods, Period.Relation relation, Expression expression)
        {
            lock (SyncRoot)
            {
                EnsureContainer();
                return m_Container.Find(action, periods, relation, expression);
            }
        }

        public MarkerKey[] MarkerKeys
        {
            get
            {
                lock (SyncRoot)
                {
                    EnsureContainer();
                    return m_Container.MarkerKeys;
                }
            }
        }

        public void Close()
        {
            // Do nothing, automatically closed.
        }

        public bool IsEmpty
        {
            get
            {
                lock (SyncRoot)
                {
                    EnsureContainer();
                    return m_Container.IsEmpty;
                }
            }
        }

        /// <summary>
        /// The getter returns true and the setter throws for any value, so this type cannot be
        /// switched to writable.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get { return true; }
            set { throw new InvalidOperationException("LoadOnDemand markers have to remain read-only."); }
        }

        /// <summary>
        /// An edit loads the container first if needed, so the marker joins the loaded markers, and
        /// the inner container's events then reach this object's subscribers.
        /// </summary>
        public void Add(Marker marker)
        {
            lock (SyncRoot)
            {
                EnsureContainer();
                m_Container.Add(marker);
            }
        }

        public void Remove(Marker marker, bool notify)
        {
            lock (SyncRoot)
            {
                EnsureContainer();
                m_Container.Remove(marker, notify);
            }
        }

        public void Remove(Marker marker)
        {
            lock (SyncRoot)
            {
                EnsureContainer();
                m_Container.Remove(marker);
            }
        }

        public void Clear()
        {
            lock (SyncRoot)
            {
                EnsureContainer();
                m_Container.Clear();
            }
        }

        /// <summary>
        /// Returns true for any date, so callers treat these markers as changed whenever they ask.
        /// </summary>
        public bool ModifiedSince(DateTime date)
        {
            return true;
        }
    }
}
