/*
 * Presents one current scoring group, its marker query and its active manual scoring as a single
 * object that implements the group, marker-query and marker-editing interfaces. Group state is
 * created lazily on the first write: Name, Comments, AddComments and Add each call InitializeGroup
 * when there is no group. WireAndSync swaps the group, and OnKeysModified reacts to the group's
 * key changes; both go through SyncToGroupAndRaiseUpdate, which reopens the query for the group
 * and then picks the newest unsaved manual scoring. Marker events from the current query, device
 * events and sticky notes are raised again with this object as sender. Reading Scoring creates a
 * fresh manual scoring whenever none is active or the active one is saved.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ScoringEngine.Groups;

namespace Lorvitor.ScoringEngine
{
    public class ActiveGroup : IScoringGroup, IMarkers, IAddMarkers
    {
        /// <summary>
        /// Supplies groups, queries, scorings, device events and sticky notes, and raises Opened
        /// when a scoring is opened.
        /// </summary>
        private readonly Scorings _scorings;


        /// <summary>
        /// The manual scoring that marker edits go to; Wire and OnKeysModified reset it to null,
        /// and the Scoring getter or the sync then sets it again.
        /// </summary>
        private IScoring _scoring;
        private IScoringGroup _group;
        /// <summary>
        /// Query opened for the current group; SetBaseQuery replaces it and OnQuerySourceChanged
        /// moves the marker subscriptions to the new one.
        /// </summary>
        private IMarkerQuery _query;


        public event EventHandler Updated;
        public event EventHandler KeysModified;


        public ActiveGroup(Scorings scorings)
        {
            _scorings = scorings;

            _scorings.Opened += OnOpened;

            // Subscribed before any query is set, so the first SetBaseQuery already attaches the
            // marker handlers to the new query.
            QuerySourceChanged += OnQuerySourceChanged;
            // Device events only report additions here, while sticky notes report additions,
            // modifications and deletions.
            if (_scorings.DeviceEvents != null)
            {
                _scorings.DeviceEvents.MarkerAdded += OnMarkerAdded;
            }
            if (_scorings.StickyNotes != null)
            {
                _scorings.StickyNotes.MarkerAdded += OnMarkerAdded;
                _scorings.StickyNotes.MarkerModified += OnMarkerModified;
                _scorings.StickyNotes.MarkerDeleted += OnMarkerDeleted;
            }
        }


        /// <summary>
        /// Detaches from the replaced query first, so its events stop reaching listeners; a null
        /// current query leaves nothing attached.
        /// </summary>
        private void OnQuerySourceChanged(object sender, MarkerQuerySourceChangeEventArgs e)
        {
            if (e.Previous != null)
            {
                e.Previous.MarkerAdded -= OnMarkerAdded;
                e.Previous.MarkerDeleted -= OnMarkerDeleted;
                e.Previous.MarkerModified -= OnMarkerModified;
                e.Previous.Cleared -= OnCleared;
            }
            if (e.Current == null)
                return;
            e.Current.MarkerAdded += OnMarkerAdded;
            e.Current.MarkerDeleted += OnMarkerDeleted;
            e.Current.MarkerModified += OnMarkerModified;
            e.Current.Cleared += OnCleared;
        }


        private void OnCleared(object sender, EventArgs e)
        {
            Cleared?.Invoke(this, new EventArgs());
        }


        /// <summary>
        /// Query, device-event and sticky-note additions all come through here and are raised with
        /// this object as sender.
        /// </summary>
        private void OnMarkerAdded(object sender, MarkerEventArgs e)
        {
            MarkerAdded?.Invoke(this, e);
        }


        private void OnMarkerDeleted(object sender, MarkerEventArgs e)
        {
            MarkerDeleted?.Invoke(this, e);
        }


        private void OnMarkerModified(object sender, MarkerModifiedEventArgs e)
        {
            MarkerModified?.Invoke(this, e);
        }


        internal bool HasNonNullScoring => _scoring != null;


        /// <summary>
        /// Captures the active key before the group is touched, because InitializeGroup goes
        /// through Wire, which sets _scoring to null. Example: Scoring was read with no group,
        /// creating manual scoring M, and then an automatic scoring is opened; the group is
        /// created, _scoring becomes null, the automatic key is added, and M is restored from
        /// previousScoringKey.
        /// </summary>
        private void OnOpened(object sender, ScoringOpenedEventArgs e)
        {
            ScoringKey previousScoringKey = _scoring?.Key;

            if (_group == null)
            {
                InitializeGroup();

                _group.Add(e.Scoring.Key);
            }
            else
            {
                // An automatic scoring reopened under the same name takes the place of the older
                // key instead of sitting beside it.
                RemovePreExistingAutomaticScoringIfApplicable(_group, e.Scoring.Key);


                if (!_group.Contains(e.Scoring.Key))
                {
                    _group.Add(e.Scoring.Key);
                }
            }


            // An opened manual scoring becomes the active one; opening an automatic scoring keeps
            // the earlier active scoring.
            if (e.Scoring.Key.Type == ScoringType.Manual)
            {
                _scoring = _scorings[e.Scoring.Key];
            }
            else if (previousScoringKey != null)
            {
                _scoring = _scorings[previousScoringKey];
            }
        }


        /// <summary>
        /// Only automatic keys are handled. The loop keeps the last key that matches both type and
        /// name, so at most one key is removed per call.
        /// </summary>
        private static void RemovePreExistingAutomaticScoringIfApplicable(IScoringGroup grp, ScoringKey newKey)
        {
            if (newKey.Type != ScoringType.Automatic)
                return;
            ScoringKey key1 = null;
            foreach (ScoringKey key2 in grp.ScoringKeys)
            {
                if (key2.Type == newKey.Type && key2.Name == newKey.Name)
                    key1 = key2;
            }

            if (key1 != null)
                grp.Remove(key1);
        }


        public void ClearContent()
        {
            _group?.ClearContent();
        }


        internal void Saved()
        {
            ((ScoringGroup)_group).Saved();
        }


        /// <summary>
        /// Reading this property can have side effects: it may create a new manual scoring, attach
        /// it to the current query and raise Updated. Add, Remove and Modify use it, so any edit
        /// can start a new scoring.
        /// </summary>
        public IScoring Scoring
        {
            get
            {
                if (CurrentScoringIsInactive)
                {
                    _scoring = _scorings.New(ScoringType.Manual);

                    ConnectActiveScoringToActiveQuery();

                    OnGroupUpdated(this, new EventArgs());
                }


                return _scoring;
            }
        }


        // A new manual scoring is created under the following conditions:
        // 1) The group is new (no prior backing group)
        // 2) The group has been modified and the scoring is reverted
        //    which causes the new group to not have an active scoring
        // 3) The existing scoring has been saved (so that it cannot be
        //    modified anymore - since saving it assigns it a version.)
        private bool CurrentScoringIsInactive
        {
            get { return _scoring == null || _scorings.IsSaved(_scoring.Key); }
        }


        #region Model Construction / Synchronization Methods


        private void WireAndSync(IScoringGroup newGroup)
        {
            Wire(newGroup);
            SyncToGroupAndRaiseUpdate();
        }

        /// <summary>
        /// Detaches the old group's handlers before the swap, so events from the old group no
        /// longer reach this object. It also clears _scoring, which leaves callers to sync
        /// afterward, as WireAndSync and Clear do.
        /// </summary>
        private void Wire(IScoringGroup newGroup)
        {
            if (_group != null)
            {
                _group.KeysModified -= OnKeysModified;
                _group.Updated -= OnGroupUpdated;
            }


            _group = newGroup;


            if (_group != null)
            {
                _group.KeysModified += OnKeysModified;
                _group.Updated += OnGroupUpdated;
            }


            _scoring = null;
        }

        /// <summary>
        /// Raises Updated with the group's own sender instead of this object.
        /// </summary>
        private void OnGroupUpdated(object sender, EventArgs e)
        {
            Updated?.Invoke(sender, e);
        }

        /// <summary>
        /// The query is opened before the scoring is chosen, and Updated is raised only after both
        /// are done.
        /// </summary>
        private void SyncToGroupAndRaiseUpdate()
        {
            SyncQueryToGroup();
            SyncActiveScoringToGroup();
            Updated?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Chooses the unsaved manual key with the latest DateCreated, skipping saved and automatic
        /// keys. Example: manual keys A (unsaved, created at t=2), B (saved, t=3) and C (unsaved,
        /// t=1) give A. If no key qualifies, _scoring keeps its value, which callers have already
        /// set to null.
        /// </summary>
        private void SyncActiveScoringToGroup()
        {
            if (_group == null)
            {
                _scoring = null;
                return;
            }
            DateTime? date = null;
            foreach (var scoringKey in _group.ScoringKeys)
            {
                if (scoringKey.Type != ScoringType.Manual || _scorings.IsSaved(scoringKey))
                    continue;

                if (!date.HasValue || scoringKey.DateCreated > date.Value)
                {
                    _scoring = _scorings[scoringKey];
                    date = scoringKey.DateCreated;
                }
            }
        }

        private void SyncQueryToGroup()
        {
            IMarkerQuery query = _scorings.Queries.Open(_group);
            SetBaseQuery(query);
        }

        /// <summary>
        /// The same non-null query returns early without raising an event. When both the old and
        /// the new query are null, QuerySourceChanged is still raised.
        /// </summary>
        private void SetBaseQuery(IMarkerQuery value)
        {
            if (_query != null && _query == value)
                return;
            IMarkerQuery previous = _query;
            _query = value;
            if (_query != null)
                ConnectActiveScoringToActiveQuery();
            RaiseQuerySourceChanged(previous);
        }

        private void RaiseQuerySourceChanged(IMarkerQuery previous)
        {
            QuerySourceChanged?.Invoke(this, new MarkerQuerySourceChangeEventArgs(previous, _query));
        }

        private void ConnectActiveScoringToActiveQuery()
        {
            (_scoring as ManualScoring)?.SetActiveQuery(_query);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// _scoring is cleared before the sync, so the sync picks a scoring for the changed keys,
        /// or the next read of Scoring creates one.
        /// </summary>
        private void OnKeysModified(object sender, EventArgs e)
        {
            // OnKeysModified clears _scoring before the resync, so a scoring that is no longer in
            // the group cannot stay active.
            _scoring = null;
            SyncToGroupAndRaiseUpdate();
            KeysModified?.Invoke(sender, e);
        }

        #endregion

        #region IScoringGroup Implementation


        public string Name
        {
            get
            {
                // With no group the name reads as empty, and setting it creates a group with that
                // name.
                if (_group == null)
                    return string.Empty;
                return _group.Name;
            }
            set
            {
                if (_group == null)
                {
                    InitializeGroup(value);
                    return;
                }
                _group.Name = value;
            }
        }


        public IScoringCommentsByCategory Comments
        {
            get
            {
                if (_group == null)
                    InitializeGroup();
                return _group.Comments;
            }
        }


        public void AddComments(ScoringCommentCategory category, string key, string comment)
        {
            if (_group == null)
                InitializeGroup();
            _group.AddComments(category, key, comment);
        }


        private void InitializeGroup()
        {
            WireAndSync(_scorings.Groups.New());
        }


        private void InitializeGroup(string name)
        {
            WireAndSync(_scorings.Groups.New(name));
        }


        public ScoringKey[] ScoringKeys
        {
            get
            {
                if (_group == null)
                    return new ScoringKey[0];
                return _group.ScoringKeys;
            }
        }


        public void MarkDeleted()
        {
            _group?.MarkDeleted();
        }


        public bool IsDeleted
        {
            get { return _group != null && _group.IsDeleted; }
        }


        /// <summary>
        /// Returns false without calling the group when the key is already present; the first key
        /// added creates the group.
        /// </summary>
        public bool Add(ScoringKey key)
        {
            var res = false;

            if (_group == null)
            {
                InitializeGroup();
                res = _group.Add(key);
            }
            else
            {
                if (!_group.Contains(key))
                {
                    res = _group.Add(key);
                }
            }

            return res;
        }


        public bool Remove(ScoringKey key)
        {
            return _group != null && _group.Remove(key);
        }


        public bool Contains(ScoringKey key)
        {
            return _group != null && _group.Contains(key);
        }


        public bool Contains(string detectorName)
        {
            return _group != null && _group.Contains(detectorName);
        }


        public bool IsModified
        {
            get { return _group != null && _group.IsModified; }
        }


        public ScoringKey[] Revert()
        {
            if (_group == null)
                return new ScoringKey[0];
            return _group.Revert();
        }


        /// <summary>
        /// An unnamed group has its content cleared, while a named one is reverted. The group is
        /// then detached, which also drops the scoring. Cleared is raised before the sync, and the
        /// sync opens the query for a null group and raises Updated.
        /// </summary>
        public void Clear()
        {
            if (_group == null)
                return;
            if (_group.Name == string.Empty)
            {
                _group.ClearContent();
            }
            else
            {
                _group.Revert();
            }
            Wire(null);
            Cleared?.Invoke(this, new EventArgs());
            SyncToGroupAndRaiseUpdate();
        }


        public bool Modify(Marker markerBeforeModification, Marker markerAfterModification)
        {
            // The cast requires the scoring returned by Scoring to implement IAddRemoveMarkers.
            return ((IAddRemoveMarkers) Scoring).Modify(markerBeforeModification, markerAfterModification);
        }


        /// <summary>
        /// The Where filter is evaluated lazily and captures modifiedDate, so each key is compared
        /// with the running maximum. Example: keys created at 3, 1 and 5 give 3 (passes, 3 &gt;
        /// MinValue), then 1 (fails, 1 &lt; 3), then 5 (passes), returning 5. With no keys the
        /// result is DateTime.MinValue.
        /// </summary>
        public DateTime DateModified
        {
            get
            {
                var modifiedDate = DateTime.MinValue;
                var keys = ScoringKeys.Where(key => key.DateCreated > modifiedDate);
                foreach (var key in keys)
                    modifiedDate = key.DateCreated;
                return modifiedDate;
            }
        }


        /// <summary>
        /// Running minimum, built the same way as DateModified. With no keys the result is
        /// DateTime.MaxValue.
        /// </summary>
        public DateTime DateCreated
        {
            get
            {
                var creationDate = DateTime.MaxValue;
                var keys = ScoringKeys.Where(key => key.DateCreated < creationDate);
                foreach (var key in keys)
                    creationDate = key.DateCreated;
                return creationDate;
            }
        }


        #endregion

        #region IMarkerQuery


        public event EventHandler<MarkerEventArgs> MarkerAdded;
        public event EventHandler<MarkerEventArgs> MarkerDeleted;
        public event EventHandler<MarkerModifiedEventArgs> MarkerModified;
        public event EventHandler ScoringFinalized;
        public event EventHandler<MarkerFailedToUploadEventArgs> MarkersFailedToUpload;
        public event EventHandler FailedToClear;


        public event EventHandler Cleared;


        public bool HasLoaded => _query.HasLoaded;


        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            return _query?.NextIteratorAt(expression, time);
        }


        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            return _query?.PreviousIteratorAt(expression, time);
        }


        /// <summary>
        /// Starts from the query's results, or from an empty EventContainer when there is no query.
        /// Device events are then merged in, and sticky notes are merged only when there are any.
        /// </summary>
        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            IFindResult findResult = _query == null
                ? new EventContainer()
                : _query.Find(period, relation, expression);
            if (_scorings.DeviceEvents != null)
            {
                findResult.DirtyMergeWith(
                    _scorings.DeviceEvents.Find(period, relation, expression));
            }

            if (_scorings.StickyNotes != null && !_scorings.StickyNotes.IsEmpty)
            {
                findResult.DirtyMergeWith(
                    _scorings.StickyNotes.Find(period, relation, expression));
            }

            return findResult;
        }


        /// <summary>
        /// Performs a find but including detectorevents even if the active group has no query
        /// </summary>
        public IFindResult FindAny(Period period, Period.Relation relation, Expression expression)
        {
            // With a query present, only sticky notes are merged in and device events are left
            // out, which differs from Find.
            if (_query != null)
            {
                IFindResult findResult = _query.Find(period, relation, expression);
                MergeWithStickyNotes(findResult, period, relation, expression);
                return findResult;
            }


            // Without a query, device events become the base result.
            if (_scorings.DeviceEvents != null)
            {
                IFindResult findResult = _scorings.DeviceEvents.Find(period, relation, expression);
                MergeWithStickyNotes(findResult, period, relation, expression);
                return findResult;
            }


            return new EventContainer();
        }


        private void MergeWithStickyNotes(IFindResult findResult, Period period, Period.Relation relation,
            Expression expression)
        {
            if (_scorings.StickyNotes == null || _scorings.StickyNotes.IsEmpty)
                return;
            IFindResult stickynoteFindResult
                = _scorings.StickyNotes.Find(period, relation, expression);
            findResult.DirtyMergeWith(stickynoteFindResult);
        }


        public event EventHandler<MarkerQuerySourceChangeEventArgs> QuerySourceChanged;


        #endregion

        #region IScoring


        /// <summary>
        /// Reads the _scoring field, not the Scoring property, so this getter never creates a new
        /// manual scoring.
        /// </summary>
        public ScoringKey Key
        {
            get
            {
                if (!HasNonNullScoring)
                    return ScoringKey.Empty;
                return _scoring.Key;
            }
        }


        public void Close()
        {
            //
            //Method intentionally left empty.
            //
        }


        public bool HasBeenFinalized { get; set; }

        #endregion

        #region IAddRemoveMarkers

        /// <summary>
        /// Finds the query's markers and removes each one from the active scoring. Every marker is
        /// tried even after a failure, and the flag ends up false if any removal fails. With no
        /// query the result is an empty container and true.
        /// </summary>
        public (IFindResult, bool) Remove(Expression expression)
        {
            if (_query == null)
                return (new EventContainer(), true);
            var findResult = _query.Find(expression);
            var overallSuccess = true;
            foreach (var marker in findResult.ToMarkers())
                overallSuccess &= ((IAddRemoveMarkers) Scoring).Remove(marker);
            return (findResult, overallSuccess);
        }


        public bool Add(Marker marker)
        {
            return ((IAddMarkers) Scoring).Add(marker);
        }


        public bool Remove(Marker marker)
        {
            return ((IAddRemoveMarkers) Scoring).Remove(marker);
        }

        #endregion

        #region Convenience Members


        public IScoringGroup Group
        {
            get { return this; }
            // Assigning a group replaces the wrapped group, resets the scoring and resyncs the
            // query and scoring.
            set { WireAndSync(value); }
        }


        public MarkerKey[] MarkerKeys
        {
            get
            {
                if (_query == null)
                    return new MarkerKey[0];
                return _query.MarkerKeys;
            }
        }

        #endregion
    }
}
