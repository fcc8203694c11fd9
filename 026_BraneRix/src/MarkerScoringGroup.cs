using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using BraneRix.ScoringEngine.Groups;

/// <summary>
/// Provides a facade into a scoring, group, and marker components.
/// </summary>
internal sealed class MarkerScoringGroup : IAddMarkers, IAddRemoveMarkers, IClearable, IFinder, IMarkerQuery, IMarkers, IScoringGroup
{
    #region Private Members

    private readonly IScorings scorings;
    private IScoring scoring;
    private IScoringGroup group;
    private IMarkerQuery query;
    private EventHandler UpdatedHandler;
    private EventHandler KeysModifiedHandler;
    private EventHandler<MarkerEventArgs> MarkerAddedHandler;
    private EventHandler<MarkerEventArgs> MarkerDeletedHandler;
    private EventHandler<MarkerEventArgs> MarkerModifiedHandler;
    private EventHandler ClearedHandler;
    private EventHandler<MarkerQuerySourceChangeEventArgs> QuerySourceChangedHandler;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="MarkerScoringGroup" /> class.
    /// </summary>
    /// <param name="scorings">The scorings.</param>
    internal MarkerScoringGroup(IScorings scorings)
    {
        this.scorings = scorings;
        this.scorings.Opened += this.HandleScoringOpened;
        // The instance subscribes to its own QuerySourceChanged event so that marker add, delete,
        // modify and clear events always come from the current query, are dropped from the
        // previous one, and are forwarded with this instance as sender.
        this.QuerySourceChanged += this.HandleQuerySourceChanged;
        // DeviceEvents is checked only once, here; a source attached after construction never
        // forwards MarkerAdded.
        if (this.scorings.DeviceEvents != null)
        {
            this.scorings.DeviceEvents.MarkerAdded += this.HandleMarkerAdded;
        }
    }

    private void HandleQuerySourceChanged(object sender, MarkerQuerySourceChangeEventArgs e)
    {
        if (e.Previous != null)
        {
            e.Previous.MarkerAdded -= this.HandleMarkerAdded;
            e.Previous.MarkerDeleted -= this.HandleMarkerDeleted;
            e.Previous.MarkerModified -= this.HandleMarkerModified;
            e.Previous.Cleared -= this.HandleCleared;
        }

        if (e.Current == null)
            return;

        e.Current.MarkerAdded += this.HandleMarkerAdded;
        e.Current.MarkerDeleted += this.HandleMarkerDeleted;
        e.Current.MarkerModified += this.HandleMarkerModified;
        e.Current.Cleared += this.HandleCleared;
    }

    private void HandleCleared(object sender, EventArgs e)
    {
        if (this.ClearedHandler != null)
            this.ClearedHandler(this, new EventArgs());
    }

    private void HandleMarkerAdded(object sender, MarkerEventArgs e)
    {
        if (this.MarkerAddedHandler != null)
            this.MarkerAddedHandler(this, e);
    }

    private void HandleMarkerDeleted(object sender, MarkerEventArgs e)
    {
        if (this.MarkerDeletedHandler != null)
            this.MarkerDeletedHandler(this, e);
    }

    private void HandleMarkerModified(object sender, MarkerEventArgs e)
    {
        if (this.MarkerModifiedHandler != null)
            this.MarkerModifiedHandler(this, e);
    }

    internal bool HasCurrentScoring()
    {
        return this.scoring != null;
    }

    private void HandleScoringOpened(object sender, ScoringOpenedEventArgs e)
    {
        var previousKey = this.scoring != null
                              ? this.scoring.Key
                              : null;
        // The opened scoring's key always ends up in the group; with no group yet, one is created
        // first. Creating the group resets the current scoring to null through SetGroup, so
        // previousKey must be read before this point.
        if(this.group == null)
        {
            this.CreateScoringGroup();
            this.group.Add(e.Scoring.Key);
        }
        else
        {
            // A newly opened Recorded scoring replaces any Recorded key with the same name, so a
            // group holds at most one key per recording name before the Contains check adds the
            // new one.
            RemovePreviousRecording(this.group, e.Scoring.Key);
            if (!this.group.Contains(e.Scoring.Key))
                this.group.Add(e.Scoring.Key);
        }

        // Only a Marked scoring becomes current when opened; opening any other type keeps the
        // previous current scoring, re-fetched through its key, so a Recorded open never replaces
        // the scoring that receives marker edits. If nothing was current before, the field stays
        // as it was.
        if (e.Scoring.Key.Type == ScoringType.Marked)
        {
            this.scoring = this.scorings[e.Scoring.Key];
        }
        else if (previousKey != null)
            this.scoring = this.scorings[previousKey];
    }

    private static void RemovePreviousRecording(IScoringGroup group, ScoringKey key)
    {
        if (key.Type != ScoringType.Recorded)
            return;

        // When several keys match, the last one in enumeration order is removed; only one key is
        // removed per call.
        ScoringKey previousKey = null;
        foreach (var existingKey in group.ScoringKeys)
        {
            bool isSame = (existingKey.Type == key.Type && existingKey.Name == key.Name);
            if (isSame)
                previousKey = existingKey;                    
        }
        if(previousKey != null)
            group.Remove(previousKey);
    }

    /// <summary>
    /// Clears the scoring group by removing all members.
    /// </summary>
    /// <remarks>
    /// When the scoring group contains an existing, set of data, this does NOT remove the data until the scoring
    /// group is saved (using the <see cref="ScoringEngine.Save()" /> method).
    /// </remarks>
    public void ClearContent()
    {
        if (this.group != null)
            this.group.ClearContent();
    }

    /// <summary>
    /// This cast expects the group to be the concrete ScoringGroup and throws when the group is
    /// null or of another type.
    /// </summary>
    internal void RefreshGroup()
    {
        ((ScoringGroup)this.group).SaveBaseline();
    }

    /// <summary>
    /// Gets a scoring instance.
    /// </summary>
    /// <returns>A scoring instance.</returns>
    /// <remarks>
    /// When there is no scoring instance open in the file, this method will generate a new scoring and store it in
    /// the engine.
    /// </remarks>
    public IScoring GetOrCreateScoring()
    {
        if(NeedsNewScoring())
        {
            this.scoring = this.scorings.New(ScoringType.Marked);
            // The new scoring must be given the current query so that its marker edits go to the
            // source that Find and the iterators read from.
            this.LinkToQuery();
            this.HandleUpdated(this, new EventArgs());
        }
        return this.scoring;
    }

    /// <summary>
    /// A scoring that has already been saved is treated as closed for edits: the next add or remove
    /// starts a new Marked scoring instead of changing the saved one.
    /// </summary>
    private bool NeedsNewScoring()
    {
        return this.scoring == null
               || this.scorings.IsSaved(this.scoring.Key);
    }

    private void SetScoringGroup(IScoringGroup group)
    {
        this.SetGroup(group);
        this.ResetMetaData();
    }

    private void SetGroup(IScoringGroup group)
    {
        if (this.group != null)
        {
            this.group.KeysModified -= this.HandleKeysModified;
            this.group.Updated -= this.HandleUpdated;
        }
        this.group = group;
        if (this.group != null)
        {
            this.group.KeysModified += this.HandleKeysModified;
            this.group.Updated += this.HandleUpdated;
        }
        this.scoring = null;
    }

    private void HandleUpdated(object sender, EventArgs e)
    {
        if (this.UpdatedHandler != null)
            this.UpdatedHandler(sender, e);
    }

    /// <summary>
    /// The query must be set before the scoring: SetQuery links the query to the existing scoring,
    /// SetScoring then takes its result from the group's keys, and that scoring is linked to the query.
    /// </summary>
    private void ResetMetaData()
    {
        this.SetQuery();
        this.SetScoring();
        this.LinkToQuery();

        if (this.UpdatedHandler != null)
            this.UpdatedHandler(this, new EventArgs());
    }

    private void SetScoring()
    {
        if (this.group == null)
        {
            this.scoring = null;
            return;
        }

        // Picks the newest unsaved Marked scoring by DateCreated. A key with the same date as the
        // current best does not replace it, so the earliest listed wins ties. If no key qualifies,
        // the scoring set earlier by SetGroup stays null.
        DateTime? mostRecent = null;
        foreach (var key in this.group.ScoringKeys)
        {
            bool isMostRecent = key.Type == ScoringType.Marked
                && !this.scorings.IsSaved(key)
                && (!mostRecent.HasValue || key.DateCreated > mostRecent.Value);
            if (isMostRecent)
            {
                this.scoring = this.scorings[key];
                mostRecent = key.DateCreated;
            }
        }
    }

    private void SetQuery()
    {
        var newQuery = this.scorings.Queries.Open(this.group);
        this.SetQuery(newQuery);
    }

    private void SetQuery(IMarkerQuery nextQuery)
    {
        // A non-null query equal to the current one raises no event. Setting null twice in a row
        // still raises QuerySourceChanged, with null for both previous and current.
        if (this.query != null && this.query == nextQuery)
            return;

        var previousQuery = this.query;
        this.query = nextQuery;
        if (this.query != null)
            this.LinkToQuery();

        this.OnQuerySourceChanged(previousQuery);
    }

    private void OnQuerySourceChanged(IMarkerQuery previousQuery)
    {
        if (this.QuerySourceChangedHandler != null)
            this.QuerySourceChangedHandler(this, new MarkerQuerySourceChangeEventArgs(previousQuery, this.query));
    }

    private void LinkToQuery()
    {
        var scoring = this.scoring as MarkerScoring;
        if (scoring != null)
            scoring.SetMarkerQuery(this.query);
    }

    /// <summary>
    /// ResetMetaData may pick a current scoring, but it is cleared again right after, so following
    /// a key change the next GetOrCreateScoring call creates a fresh Marked scoring.
    /// </summary>
    private void HandleKeysModified(object sender, EventArgs e)
    {
        ResetMetaData();
        this.scoring = null;
        if (KeysModifiedHandler != null)
            KeysModifiedHandler(sender, e);
    }

    /// <summary>
    /// Occurs when the data in the scoring group changes.
    /// </summary>
    public event EventHandler Updated
    {
        add { UpdatedHandler += value; }
        remove { UpdatedHandler -= value; }
    }

    /// <summary>
    /// Occurs when the collection of scoring keys in the group changes.
    /// </summary>
    public event EventHandler KeysModified
    {
        add { KeysModifiedHandler += value; }
        remove { KeysModifiedHandler -= value; }
    }

    #region IScoringGroup Members

    /// <summary>
    /// Gets or sets the name of the scoring group.
    /// </summary>
    public String Name
    {
        get
        {
            if (this.group == null)
                return String.Empty;
            else
                return this.group.Name;
        }
        set
        {
            if(this.group == null)
            {
                // With no group yet, setting Name creates a new named group instead of renaming
                // one.
                this.SetScoringGroup(value);
                return;
            }
            this.group.Name = value;
        }
    }

    /// <summary>
    /// Gets access to the comments for this group.
    /// </summary>
    public IScoringCommentsByCategory Comments
    {
        get
        {
            if (this.group == null)
                this.CreateScoringGroup();
            return this.group.Comments;
        }
    }

    /// <summary>
    /// Adds the specified comments to the group.
    /// </summary>
    /// <param name="category">The category of the comments.</param>
    /// <param name="comments">The comments.</param>
    /// <param name="author">The comment author.</param>
    public void AddComments(ScoringCommentCategory category, String comments, String author)
    {
        if (this.group == null)
            this.CreateScoringGroup();
        this.group.AddComments(category, comments, author);
    }

    private void CreateScoringGroup()
    {
        this.SetScoringGroup(this.scorings.Groups.New());
    }

    private void SetScoringGroup(String name)
    {
        this.SetScoringGroup(this.scorings.Groups.New(name));
    }

    /// <summary>
    /// Gets the keys to the scorings in this group.
    /// </summary>
    public ScoringKey[] ScoringKeys
    {
        get
        {
            if (this.group == null)
                return new ScoringKey[0];
            else
                return this.group.ScoringKeys;
        }
    }

    /// <summary>
    /// Marks the delete.
    /// </summary>
    public void MarkDeleted()
    {
        if (this.group == null)
            return;

        this.group.MarkDeleted();
    }

    /// <summary>
    /// Gets the delete marked status of the group.
    /// </summary>
    public bool IsDeleted
    {
        get
        {
            return this.group != null
                   && this.group.IsDeleted;
        }
    }

    /// <summary>
    /// Adds the specified scoring key to the group.
    /// </summary>
    /// <param name="key">The scoring key.</param>
    /// <remarks>
    /// If the key already exists in the group, it is not added.
    /// </remarks>
    /// <returns>True when the key has been added.</returns>
    public bool Add(ScoringKey key)
    {
        // When the group has just been created, the key is added without a Contains check because
        // a new group has no keys yet.
        bool isAdded = false;
        if(this.group == null)
        {
            this.CreateScoringGroup();
            isAdded = this.group.Add(key);
        }
        else if(!this.group.Contains(key))
            isAdded = this.group.Add(key);
        return isAdded;
    }

    /// <summary>
    /// Removes the scoring key from the group.
    /// </summary>
    /// <param name="key">The scoring key.</param>
    /// <returns>True when the key was removed.</returns>
    public bool Remove(ScoringKey key)
    {
        return this.group != null && this.group.Remove(key);
    }

    /// <summary>
    /// Determines whether the named keys exists in the group.
    /// </summary>
    /// <param name="key">The scoring key.</param>
    /// <returns>True when the scoring key exists in the group.</returns>
    public bool Contains(ScoringKey key)
    {
        return this.group != null && this.group.Contains(key);
    }

    /// <summary>
    /// Gets the modification status of the group.
    /// </summary>
    public bool IsModified
    {
        get
        {
            return this.group != null
                   && this.group.IsModified;
        }
    }

    /// <summary>
    /// Reverts to unmodified/saved version of the group.
    /// </summary>
    /// <returns>A collection of the keys that were removed by the revert.</returns>
    public ScoringKey[] Revert()
    {
        if (this.group == null)
            return new ScoringKey[0];
        return this.group.Revert();
    }

    /// <summary>
    /// Closes the scoring group by disposing all
    /// unsaved content (<see cref="ClearContent" />) and marking the group as new.
    /// </summary>
    public void Clear()
    {
        if(this.group == null)
            return;
        // A group with an empty name is treated as never saved, so its content is disposed; a
        // named group is reverted to its saved state instead.
        if (this.group.Name == String.Empty)
            this.group.ClearContent();
        else
            this.group.Revert();

        // The group is dropped before Cleared is raised and before the query and scoring are
        // reset, so handlers already see a null group, and ResetMetaData opens a query for a null
        // group.
        this.group = null;
        if (this.ClearedHandler != null)
            this.ClearedHandler(this, new EventArgs());

        this.ResetMetaData();
    }

    /// <summary>
    /// Gets the date of the modification of the last
    /// changed scoring key in the group.
    /// </summary>
    public DateTime DateModified
    {
        get
        {
            var latestDateModified = DateTime.MinValue;
            // Uses DateCreated of the keys, not a modified date. With an empty group this returns
            // DateTime.MinValue. For example, keys created at 10:00 and 12:00 give 12:00.
            foreach (var key in this.ScoringKeys.Where(key => key.DateCreated > latestDateModified))
                latestDateModified = key.DateCreated;
            return latestDateModified;
        }
    }

    /// <summary>
    /// Gets the creation date of the earliest scoring key in the group.
    /// </summary>
    public DateTime DateCreated
    {
        get
        {
            // With an empty group this returns DateTime.MaxValue, so callers must not read it as a
            // real date.
            var earliestDate = DateTime.MaxValue;
            foreach (var key in this.ScoringKeys.Where(key => key.DateCreated < earliestDate))
                earliestDate = key.DateCreated;
            return earliestDate;
        }
    }
    #endregion

    #region IMarkers members

    /// <summary>
    /// Occurs when a marker is added.
    /// </summary>
    public event EventHandler<MarkerEventArgs> MarkerAdded
    {
        add { MarkerAddedHandler += value; }
        remove { MarkerAddedHandler -= value; }
    }

    /// <summary>
    /// Occurs when a marker is deleted.
    /// </summary>
    public event EventHandler<MarkerEventArgs> MarkerDeleted
    {
        add { MarkerDeletedHandler += value; }
        remove { MarkerDeletedHandler -= value; }
    }

    /// <summary>
    /// Occurs when a marker is modified.
    /// </summary>
    public event EventHandler<MarkerEventArgs> MarkerModified
    {
        add { MarkerModifiedHandler += value; }
        remove { MarkerModifiedHandler -= value; }
    }

    /// <summary>
    /// Occurs when the scoring cleared.
    /// </summary>
    public event EventHandler Cleared
    {
        add { ClearedHandler += value; }
        remove { ClearedHandler -= value; }
    }

    /// <summary>
    /// Gets a value indicating whether this instance has loaded.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance has loaded; otherwise, <c>false</c>.
    /// </value>
    public bool HasLoaded
    {
        // This throws when no query has been set, unlike the other query members, which fall back
        // to empty results.
        get { return this.query.HasLoaded; }
    }

    /// <summary>
    /// Finds next iterator at the specified time.
    /// </summary>
    /// <param name="expression">The expression the marker must match.</param>
    /// <param name="time">The time.</param>
    /// <returns></returns>
    public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
    {
        return this.query == null 
            ? null 
            : this.query.NextIteratorAt(expression, time);
    }

    /// <summary>
    /// Finds previous iterator at the specified time.
    /// </summary>
    /// <param name="expression">The expression the marker must match.</param>
    /// <param name="time">The time.</param>
    /// <returns></returns>
    public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
    {
        return this.query == null
            ? null
            : this.query.PreviousIteratorAt(expression, time);
    }

    /// <summary>
    /// Finds markers in the period.
    /// </summary>
    /// <param name="period"></param>
    /// <param name="relation">The period-marker relation.</param>
    /// <param name="expression">The expression the marker must match (null to use <see cref="Expression.Any" />).</param>
    /// <returns />
    public IFindResult Find(Period period, Period.Relation relation, Expression expression)
    {
        // Find merges device events into the query result, or into an empty container when there
        // is no query. FindAny instead uses only one source: the query when it exists, otherwise
        // the device events.
        IFindResult result = this.query != null 
            ? this.query.Find(period, relation, expression)
            : new EventContainer();
        if (this.scorings.DeviceEvents != null)
            result.DirtyMergeWith(this.scorings.DeviceEvents.Find(period, relation, expression));
        return result;
    }

    /// <summary>
    /// Finds markers in the period.
    /// </summary>
    /// <param name="period">The period search pattern to behave within.</param>
    /// <param name="relation">The period-marker relation.</param>
    /// <param name="expression">The expression the marker must match (null to use <see cref="Expression.Any" />).</param>
    /// <returns />
    public IFindResult FindAny(Period period, Period.Relation relation, Expression expression)
    {
        if (this.query != null)
            return this.query.Find(period, relation, expression);
        else if(this.scorings.DeviceEvents != null)
            return this.scorings.DeviceEvents.Find(period, relation, expression);
        return new EventContainer();
    }

    /// <summary>
    /// Occurs when the source of the <see cref="IMarkerQuery" /> changes.
    /// </summary>
    public event EventHandler<MarkerQuerySourceChangeEventArgs> QuerySourceChanged
    {
        add { QuerySourceChangedHandler += value; }
        remove { QuerySourceChangedHandler -= value; }
    }

    public ScoringKey Key
    {
        // Only returns a key when a scoring is current. If that scoring has already been saved,
        // reading Key creates a new scoring and raises Updated as a side effect.
        get { return !HasCurrentScoring() ? ScoringKey.Empty : GetOrCreateScoring().Key; }
    }

    public void Close()
    {
    }

    /// <summary>
    /// Gets a value indicating whether this instance can revert.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance has saved version to revert to; otherwise, <c>false</c>.
    /// </value>
    public bool CanRevert
    {
        get
        {
            // A revert is possible only with unsaved changes and either more than one key to fall
            // back on or a saved revision with the same group name.
            return this.IsModified
                   && (this.ScoringKeys.Length > 1 
                    || this.scorings.Revisions.Any(this.HasSameName));
        }
    }
#endregion

    /// <summary>
    /// Removes the markers in the query that match the expression and returns them.
    /// </summary>
    /// <param name="expressions">The expressions.</param>
    /// <returns></returns>
    public IFindResult Remove(Expression expressions)
    {
        if (this.query == null)
            return new EventContainer();
        // The markers are found before any removal and removed one by one from the current, or
        // newly created, scoring; the found containers are returned as the result.
        var containers = this.query.Find(expressions);
        var markers = containers.ToMarkers();
        foreach (Marker marker in markers)
            this.GetOrCreateScoring().Remove(marker);
        return containers;
    }

    #region IAddMarkers Members

    public void Add(Marker marker)
    {
        this.GetOrCreateScoring().Add(marker);
    }

    #endregion

    #region IRemoveMarkers Members

    public void Remove(Marker marker)
    {
        this.GetOrCreateScoring().Remove(marker);
    }

    #endregion

    #region IScoringGroup Members

    /// <summary>
    /// Gets the scoring group in use by the builder.
    /// </summary>
    /// <value>A scoring group.</value>
    public IScoringGroup Group
    {
        // Returns this facade instead of the inner group, so callers keep the null checks and
        // event forwarding. Setting a group replaces the inner group and resets query and scoring.
        get { return this; }
        set { this.SetScoringGroup(value); }
    }

    public MarkerKey[] MarkerKeys
    {
        get
        {
            return this.query == null
                ? new MarkerKey[0]
                : this.query.MarkerKeys;
        }
    }

    #endregion

    private bool HasSameName(IRevision revision)
    {
        return revision.Content.Name == this.Name;
    }
}
