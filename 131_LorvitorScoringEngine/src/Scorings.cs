using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ScoringEngine.Groups;
using Task = System.Threading.Tasks.Task;
// ReSharper disable ForCanBeConvertedToForeach
using static Lorvitor.CommonStrings.Strings;

namespace Lorvitor.ScoringEngine
{
    /// <summary>
    ///   Contains a collection of separate epoch scorings and 
    ///   methods to manage them.
    /// </summary>
    public class Scorings : IMultipleStateScorings, IScorings
    {
        private static ILog _logger = LogManager.GetLogger(typeof(Scorings));

        #region Events

        /// <summary>
        ///   Occurs after a scoring has been opened and returned
        ///   by the <see cref="New(ScoringKey)"/> or the
        ///   <see cref="New(ScoringType)"/> method.
        /// </summary>
        public event ScoringOpenedEventHandler Opened;

        /// <summary>
        ///   Occurs after a scoring has been imported.
        /// </summary>
        public event EventHandler Imported;

        /// <summary>
        ///   Occurs after a new revision has been saved to disk.
        /// </summary>
        public event EventHandler Saved;

        #endregion

        #region Creation

        private readonly ScoringContainer _database;

        private readonly MarkerQueries _queries;
        private readonly ActiveGroup _active;
        private readonly List<IRevision> _revisions;

        private readonly string _scoringOwner;
        private readonly ScoringGroups _groups;

        public Scorings(IDeviceEvents deviceEvents = null,
                        IStickyNotes stickyNotes = null,
                        string scoringOwner = "")
        {
            StickyNotes = stickyNotes;
            DeviceEvents = deviceEvents;
            _scoringOwner = scoringOwner;

            _database = new ScoringContainer();
            _groups = new ScoringGroups(this);
            _queries = new MarkerQueries(_database, deviceEvents);
            _active = new ActiveGroup(this);
            _revisions = new List<IRevision>();
        }

        /// <summary>
        /// Only manual scorings get the overlap-replacing wrapper; every other type opens a plain
        /// scoring on the same container.
        /// </summary>
        private static IScoring New(
            IMarkerContainer markers,
            ScoringKey key)
        {
            return key.Type != ScoringType.Manual
                       ? (IScoring) new Core.Scoring(markers, key)
                       : new ManualScoring(markers, key);
        }

        private void RaiseSaved()
        {
            Saved?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// A device for storing scored epochs over time. Devices can be
        /// opened from this scorings to provide individual set access to members.
        /// </summary>
        public IMarkers Active => _active;
        
        /// <summary>
        /// Opens another device with an empty
        /// marker set that has a key combination based on this scorings' owner and
        /// the <see cref="ScoringType"/> <paramref name="key"/>. 
        /// 
        /// Subsequent calls to open a device with the same key will return a
        /// device referring to the same marker collection.
        ///
        /// <para>
        ///   Raises the <see cref="Opened"/> event.
        /// </para>
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public IScoring New(ScoringKey key)
        {
            IScoring epochs = OpenInternal(key);
            Opened?.Invoke(this, new ScoringOpenedEventArgs(epochs));
            return epochs;
        }

        /// <summary>
        /// Reuses the existing container for a known key, so repeated opens share one marker
        /// collection instead of replacing it.
        /// </summary>
        private IScoring OpenInternal(ScoringKey key)
        {
            IMarkerContainer database;

            if (_database.Exists(key))
                database = _database[key];
            else
            {
                IMarkerContainer markers = _database.New(key);
                database = markers;
            }

            return New(database, key);
        }

        /// <summary>
        /// Opens another scoring set that has a key combination based on the owner
        /// of this scorings and the <see cref="ScoringType"/> <paramref name="type"/>. 
        ///
        /// Subsequent calls to open a scoring with the same key will return a device
        /// referring to the same marker collection.
        ///   
        /// <para>
        ///   Raises the <see cref="Opened"/> event.
        /// </para>
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public IScoring New(ScoringType type)
        {
            // Keys built from a type alone carry the owner and an empty second part, so each type
            // maps to one key per owner.
            var key = new ScoringKey(_scoringOwner, string.Empty, type);
            IScoring epochs = _database.Exists(key)
                                  ? New(_database[key], key)
                                  : New(_database.New(key), key);

            Opened?.Invoke(this, new ScoringOpenedEventArgs(epochs));
            return epochs;
        }

        /// <summary>Removes a scoring from this collection.</summary>
        /// <param name="key"><see cref="ScoringKey"/>.</param>
        public void Remove(ScoringKey key)
        {
            _database.Remove(key);
        }

        /// <summary>Opens a device with the scoring identified by <paramref name="key"/>.</summary>
        /// <param name="key"></param>
        /// <returns></returns>
        /// <exception cref="KeyNotFoundException"><paramref name="key"/> is not in this collection.</exception>
        public IScoring this[ScoringKey key] => New(_database[key], key);

        /// <summary>Manages groups of <see cref="IScoring"/> markers.</summary>
        public IScoringGroups Groups => _groups;

        /// <summary>Gets the events recorded.</summary>
        public IDeviceEvents DeviceEvents { get; }

        /// <summary>Access to sticky notes.</summary>
        public IStickyNotes StickyNotes { get; set; }

        /// <summary>Gets saved revisions that are persistent across clients.</summary>
        public IRevision[] Revisions => _revisions.ToArray();

        /// <summary>Provides temporary access to markers and by different criteria.</summary>
        public IMarkerQueries Queries => _queries;

        /// <summary>Gets the number of epoch sets in this collection.</summary>
        /// <inheritdoc />
        public int Count => _database.Keys.Count;

        /// <summary>
        /// All marker queries will be closed
        /// </summary>
        public void Close()
        {
            _queries.Close();
        }

        /// <summary>Gets the list of all keys in this collection.</summary>
        /// <inheritdoc />
        public IEnumerable<ScoringKey> Keys => _database.Keys;

        #endregion

        /// <summary>
        /// Hands the writer only unsaved, writable, non-empty sets of the active group, plus its
        /// group content. If any active key is missing from the collection, nothing is listed and
        /// the content stays null, but the writer is still called.
        /// </summary>
        public void AutoSave(IScoringWriter writer)
        {
            _logger.Debug("Auto-saving scoring");
            var addedRevisions = new Dictionary<ScoringKey, IMarkerContainer>();
            RevisionContent savedRevisionContent = null;
            var keysFromActiveGroup = ListScoringsFrom(_active.Group);
            if (keysFromActiveGroup.Count > 0)
            {
                foreach (ScoringKey key in (from key in keysFromActiveGroup
                                            where !_database.IsSaved(key)
                                            select key))
                {
                    IMarkerContainer markerContainer = _database[key];
                    if (markerContainer != null && !markerContainer.IsReadOnly && !markerContainer.IsEmpty)
                    {
                        addedRevisions.Add(key, markerContainer);
                    }
                }
                savedRevisionContent = new RevisionContent(_active.Group.Name, _active.Group.Comments,
                    _active.Group.ScoringKeys, false);
            }

            writer.AddToTemporary(addedRevisions, savedRevisionContent);
        }

        /// <summary>
        /// Imports scorings over the ones that already exist.
        /// <b>This is an <i>additive</i> merge operation.</b>
        /// 
        /// <para>This method raises the <see cref="Imported"/> event.</para>
        /// </summary>
        /// <param name="scorings"></param>
        /// <param name="writer">If provided, the imported scorings' are added to
        /// the writer. Calling <see cref="IScoringWriter.Save"/>
        /// after importing (to a path in overwrite mode) is required to
        /// the persist the imported revisions.</param>
        /// <returns>The number of individual revisions imported.</returns>
        public int Import(IScorings scorings, IScoringWriter writer)
        {
            // Only another Scorings instance can be imported; any other implementation fails this
            // cast.
            var other = (Scorings)scorings;
            _database.Import(other._database, writer);

            int revisionsImported = ImportRevisions(other._revisions, writer);
            Imported?.Invoke(this, new EventArgs());                
            return revisionsImported;
        }

        /// <summary>
        /// A group is found either by being the active group or by being in Groups. It is marked
        /// deleted and saved before the revision is marked deleted and the active markers cleared,
        /// so a failed save leaves revisions and markers as they were.
        /// </summary>
        public bool DeleteGroup(string name, IScoringWriter writer)
        {
            if (name != Active.Group.Name && !Groups.Contains(name))
                return false;
            
            Groups[name].MarkDeleted();
            if (!Save(writer))
                return false;

            
            _revisions.FirstOrDefault(rev => rev.Content.Name == name)?.Content.MarkDeleted();
           
            if (name == Active.Group.Name)
            {
                ((IAddRemoveMarkers)Active).Clear();
            }

            RaiseSaved();
            return true;
        }

        internal int ImportRevisions(IEnumerable<IRevision> revisions, IScoringWriter writer)
        {
            var countImported = 0;
            // Latest version of each existing revision name, used only to detect name clashes.
            IEnumerable<IRevision> latest = _revisions
                .GroupBy(r => r.Content.Name).Select(grouping => 
                    grouping.OrderByDescending(r => r.Version).First());
            
            // Only the newest version of each incoming name is imported, and deleted ones are
            // skipped.
            foreach (var revision in revisions.GroupBy(r => r.Content.Name)
                                              .Select(grouping =>
                                                          grouping.OrderByDescending(r => r.Version).First()))
            {
                if (revision.Content.IsDeleted)
                    continue;
                // Clashing names get a numeric suffix: with "A" and "A (1)" present, an incoming
                // "A" becomes "A (2)". Each imported revision restarts at version 0.
                string originalName = revision.Content.Name, validName = originalName;
                for (var similar = 0; ; similar++)
                {
                    if (latest.FirstOrDefault(r => r.Content.Name == validName) == null)
                        break;
                    validName = $"{originalName} ({similar + 1})";
                }

                var nextRevision = new Groups.Revision(validName, 0, revision.Owner,
                                                       revision.Content.Comments, revision.DateCreated,
                                                       revision.Content.Keys, revision.Content.IsDeleted);
                writer.Add(nextRevision);
                _revisions.Add(nextRevision);
                countImported++;
            }

            return countImported;
        }

        /// <summary>
        /// Returns true if a scoring matching key exists in this scorings and has
        /// been stored on disk, false otherwise.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool IsSaved(ScoringKey key)
        {
            return _database.IsSaved(key);
        }

        /// <summary>
        /// Loads a file into memory. Adds new scorings to this
        /// collection, keeping the ones already in memory.
        /// </summary>
        /// <param name="reader">The file to load.</param>
        /// <param name="cancellationToken"> </param>
        /// <param name="checkValidity"></param>
        public Task Load(IScoringReader reader,
                         CancellationToken cancellationToken,
                         bool checkValidity = true)
        {
            // Blocks on the reader's result; the returned task is always already complete.
            ScoringLoadResults loadResults = reader.Load(cancellationToken).Result;
            Load(loadResults, checkValidity);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sets already in memory keep their markers; only new keys are added. For revisions, the
        /// newest version per name wins, and ties replace the existing one.
        /// </summary>
        public void Load(ScoringLoadResults loadResults, bool checkValidity = true)
        {
            foreach (ScoringKey key in loadResults.Keys
                                         .Where(key => !_database.Keys.Contains(key)))
            {
                _database.Add(key, loadResults[key]);
            }
            foreach (var revision in (from revision in loadResults.Revisions.GroupBy(r => r.Content.Name)
                                                        .Select(grouping =>
                                                                    grouping
                                                                    .OrderByDescending(r => r.Version).First())
                                      where !checkValidity || IsValid(revision)
                                      select revision))
            {
                IRevision existingRevision = _revisions.Find(rev => rev.Content.Name == revision.Content.Name);
                if (existingRevision == null)
                    _revisions.Add(revision);
                else if (existingRevision.Version <= revision.Version)
                {
                    _revisions.Remove(existingRevision);
                    _revisions.Add(revision);
                }
            }

            // Without an active entry the current active group stays unchanged.
            if (loadResults.Active == null)
                return;

            // Takes the content of the saved revision with the same name, if any, and applies the
            // loaded active state on top of it.
            IRevision activeRevision = string.IsNullOrEmpty(loadResults.Active.Name)
                                           ? null
                                           : _revisions.Find(rev => rev.Content.Name == loadResults.Active.Name);

            var grp = new ScoringGroup(activeRevision?.Content ?? RevisionContent.Empty);
            grp.UpdateContent(loadResults.Active);

            _active.Group = grp;
        }

        public System.Threading.Tasks.Task<bool> PrepareForAnalysis()
        {
            return Task.FromResult(true);
        }

        public void CleanupAfterAnalysis()
        {
        }

        /// <summary>Removes <paramref name="marker"/> from the sticky notes or the active scoring.</summary>
        /// <param name="marker"></param>
        /// <returns>True if the removal was successful, false otherwise.</returns>
        public bool RemoveMarker(Marker marker)
        {
            bool removed;
            // Technician notes live in the sticky notes, not in the active scoring, so they are
            // removed there.
            if (marker.Key.Type.Equals(FullTypes.Technician.Note))
                removed = StickyNotes.Remove(marker);
            else
                removed = _active.Remove(marker);
            return removed;
        }

        /// <summary>Modifies a marker of the given scoring.</summary>
        /// <param name="existingMarker"></param>
        /// <param name="updatedMarker"></param>
        /// <returns>True if the modification was successful, false otherwise.</returns>
        public bool ModifyMarker(Marker existingMarker, Marker updatedMarker)
        {
            bool success;
            // The type of the existing marker decides where the change goes; a note is replaced in
            // the sticky notes with the updated marker.
            if (existingMarker.Key.Type.Equals(FullTypes.Technician.Note))
                success = StickyNotes.Set(updatedMarker);
            else
                success = _active.Modify(existingMarker, updatedMarker);            
            return success;
        }

        /// <summary>
        /// A revision is valid only if it names at least one key and every key exists in this
        /// collection.
        /// </summary>
        private bool IsValid(IRevision revision)
        {
            return revision.Content.Keys.Length != 0 &&
                   revision.Content.Keys.All(key => Keys.Contains(key));
        }

        /// <summary>Saves to disk all new epochs scorings in this collection.</summary>
        public bool Save(IScoringWriter writer)
        {
            _logger.Debug("Saving scoring");
            var atLeastOneSaved = false;
            // Saves each modified group and records successes. Failed saves stay modified so a
            // later Save retries them.
            foreach (var group in (from grp in _groups.Active
                                   where grp.IsModified
                                   select grp))
            {
                var saved = SaveGroup(writer, group) != null;
                if(saved)
                    ((ScoringGroup)group).Saved();
                atLeastOneSaved |= saved;
            }

            // The active group is saved only when it has a name. The groups list is updated from
            // it even when its save fails.
            if (_active.Group.IsModified && _active.Group.Name != string.Empty)
            {
                IScoringGroup activeGroup = _active.Group;
                if (SaveGroup(writer, activeGroup) != null)
                {
                    ((ActiveGroup)_active.Group).Saved();
                    atLeastOneSaved = true;
                }
                _groups.UpdateActive(activeGroup);
            }

            if (atLeastOneSaved)
                RaiseSaved();
            return atLeastOneSaved;
        }
        
        /// <summary>
        /// Writes any unsaved marker sets of the group before its revision, so the revision never
        /// refers to unsaved sets.
        /// </summary>
        private IRevision SaveGroup(IScoringWriter writer, IScoringGroup group)
        {
            List<ScoringKey> savedKeys = ListScoringsFrom(group);
            foreach (ScoringKey key in
                from key in savedKeys
                where !_database.IsSaved(key)
                select key)
            {
                _database.Write(key, writer);
            }

            return SaveRevision(group, savedKeys, writer);
        }

        private IRevision SaveRevision(IScoringGroup grp,
                                         List<ScoringKey> savedKeys,
                                         IScoringWriter writer)
        {
            // With no writer, marker sets may already have been written but no revision is
            // recorded.
            if (writer == null)
                return null;
            IRevision revision = null;
            Groups.Revision nextRevision = Next(grp, savedKeys);
            
            // Version 0 is a new name and is appended. A higher version replaces the entry with
            // that name, keeping one entry per name.
            if (writer.Add(nextRevision))
            {
                if (nextRevision.Version > 0)
                {
                    var indx =
                        _revisions.FindIndex(rev => rev.Content.Name == nextRevision.Content.Name);
                    _revisions[indx] = nextRevision;
                }
                else
                    _revisions.Add(nextRevision);
                revision = nextRevision;
            }
            return revision;
        }

        /// <summary>
        /// Version is one above the stored revision of that name, e.g. stored 2 gives 3. Unnamed or
        /// new groups get 0.
        /// </summary>
        private Groups.Revision Next(IScoringGroup group, List<ScoringKey> content)
        {
            var version = 0;
            if (!string.IsNullOrEmpty(group.Name))
            {
                var rev = _revisions.Find(rev1 => rev1.Content.Name == group.Name);
                if (rev != null)
                    version = rev.Version + 1;
            }

            return new Groups.Revision(group.Name, version, string.Empty, group.Comments, DateTime.Now, content,
                                       group.IsDeleted);
        }

        /// <summary>
        /// All or nothing: if any key of the group is missing from this collection, the result is
        /// empty.
        /// </summary>
        private List<ScoringKey> ListScoringsFrom(IScoringGroup group)
        {
            var list = new List<ScoringKey>();
            foreach (ScoringKey key in group.ScoringKeys)
            {
                if (Keys.Contains(key))
                    list.Add(key);
                else
                {
                    list.Clear();
                    break;
                }
            }
            return list;
        }
        
        /// <summary>
        /// Moves markers of type Technician.Note to the <see cref="StickyNotes"/>.
        /// 
        /// <para>This makes the notes internal markers immutable and unable to be saved to disk.</para>
        /// </summary>
        public void MoveTechMarkerToStickyNotes()
        {
            // Notes are removed from the active scoring before being added to the sticky notes.
            // With no sticky notes set, they are removed and not kept anywhere.
            foreach (Marker note in Active.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Technician.Note)
                                         .ToMarkers())
            {
                ((IAddRemoveMarkers)Active).Remove(note);
                StickyNotes?.Set(note);
            }
        }
    }
}
