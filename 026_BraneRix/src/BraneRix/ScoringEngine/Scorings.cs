/*
 * Keeps scoring data in a ScoringContainer keyed by ScoringKey and a list of group revisions, and
 * hands out scoring wrapper objects over that data on demand, raising Opened when one is created
 * or opened. Save walks the modified scoring groups and then the active group. For each it writes
 * any unsaved scorings through an IScoringWriter and records a new revision in _revisions. Load
 * and LoadAsActive merge reader results into the container and revision list. Import merges
 * another Scorings instance's container and renames clashing groups. AutoSave writes only
 * temporary copies and must clear the writer's temporary content first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.ScoringEngine
{
    public class Scorings : IScorings
    {
        #region PRIVATES

        private readonly ScoringContainer _scoringContainer;
        private readonly MarkerQueries _markerQueries;
        private readonly ILogger _logger;
        /// <summary>
        /// Holds the active group in its Group property; Save treats that group separately from
        /// _scoringGroups, and DeleteGroup clears it when the active group is deleted.
        /// </summary>
        private readonly MarkerScoringGroup _activeMarkers;
        /// <summary>
        /// Revision list searched by Content.Name; MakeRevision reads the found entry's Version to
        /// number the next revision of a group.
        /// </summary>
        private readonly List<IRevision> _revisions;
        /// <summary>
        /// Owner placed into the key that New(ScoringType) builds, together with an empty name.
        /// </summary>
        private readonly string _scoringOwner;
        private readonly ScoringGroupSet _scoringGroups;
        private IDeviceEvents _deviceEvents;

        #endregion

        #region Ctors

        public Scorings(IDeviceEvents deviceEvents = null, ILogger logger = null, string scoringOwner = "")
        {
            _logger = logger;
            SetDeviceEvent(deviceEvents);
            _scoringOwner = scoringOwner;
            _scoringContainer = new ScoringContainer();
            _scoringGroups = new ScoringGroupSet(this);
            _markerQueries = new MarkerQueries(_scoringContainer, deviceEvents);
            _activeMarkers = new MarkerScoringGroup(this);
            _revisions = new List<IRevision>();
        }

        #region PRIVATES

        /// <summary>
        /// Keys of type Native get a MarkerScoring and every other type gets a Scoring; each call
        /// builds a new wrapper over the given container, so two calls for one key give two objects
        /// over the same data.
        /// </summary>
        private static IScoring MakeScoringObject(IMarkerContainer container, ScoringKey key)
        {
            if (key.Type == ScoringType.Native)
            {
                return new MarkerScoring(container, key);
            }

            return new Scoring(container, key);
        }

        private void OnScoringSaved()
        {
            // The handler is copied to a local first so that an unsubscribe between the null check
            // and the call cannot leave a null delegate being invoked; the same pattern is used
            // for Opened and Imported below.
            var handler = Saved;

            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        #endregion

        #endregion

        #region IScorings Members

        public event ScoringOpenedEventHandler Opened;

        public event EventHandler Imported;

        public event EventHandler Saved;

        public IMarkers Active
        {
            get { return _activeMarkers; }
        }

        /// <summary>
        /// Despite the name, an existing key reuses its stored container (see the get-or-create
        /// helper below), so the returned scoring can already hold data.
        /// </summary>
        public IScoring New(ScoringKey key)
        {
            var newScoring = MakeScoringObject(key);
            var scoringOpenedHandler = Opened;

            if (scoringOpenedHandler != null)
            {
                scoringOpenedHandler(this, new ScoringOpenedEventArgs(newScoring));
            }

            return newScoring;
        }

        public IScoring Open(ScoringKey key)
        {
            // Unlike New, this never creates a container; it reads the existing one straight from
            // the container indexer.
            var existingScoring = MakeScoringObject(_scoringContainer[key], key);
            var scoringOpenedHandler = Opened;

            if (scoringOpenedHandler != null)
            {
                scoringOpenedHandler(this, new ScoringOpenedEventArgs(existingScoring));
            }

            return existingScoring;
        }

        /// <summary>
        /// Get-or-create: a container is added to _scoringContainer only when the key is not yet
        /// present, otherwise the stored one is wrapped.
        /// </summary>
        IScoring MakeScoringObject(ScoringKey key)
        {
            IMarkerContainer container = null;
            
            if (!_scoringContainer.Exists(key))
            {
                container = _scoringContainer.New(key);
            }
            else
            {
                container = _scoringContainer[key];
            }

            return MakeScoringObject(container, key);
        }

        public IScoring New(ScoringType type)
        {
            var newKey = new ScoringKey(_scoringOwner, string.Empty, type);
            // When a scoring with the owner's empty-named key already exists, that scoring is
            // opened rather than replaced.
            var scoring = !_scoringContainer.Exists(newKey) ? MakeScoringObject(_scoringContainer.New(newKey), newKey) : MakeScoringObject(_scoringContainer[newKey], newKey);
            var scoringOpenedHandler = Opened;

            if (scoringOpenedHandler != null)
            {
                scoringOpenedHandler(this, new ScoringOpenedEventArgs(scoring));
            }

            return scoring;
        }

        public void Remove(ScoringKey key)
        {
            _scoringContainer.Remove(key);
        }

        /// <summary>
        /// Same lookup as Open but without raising Opened.
        /// </summary>
        public IScoring this[ScoringKey key]
        {
            get
            {
               IMarkerContainer container = _scoringContainer[key];
               return MakeScoringObject(container, key);
            }
        }

        public IScoringGroups Groups
        {
            get { return _scoringGroups; }
        }

        public IDeviceEvents DeviceEvents
        {
            get { return _deviceEvents; }
        }

        private void SetDeviceEvent(IDeviceEvents deviceEvents)
        {
            _deviceEvents = deviceEvents;
        }

        public IRevision[] Revisions
        {
            // Returns a fresh array each time, so callers cannot add to or remove from the
            // internal revision list through it.
            get { return _revisions.ToArray(); }
        }

        public IMarkerQueries Queries
        {
            get { return _markerQueries; }
        }

        public int Count
        {
            get { return _scoringContainer.Keys.Count; }
        }

        public void Close()
        {
            _markerQueries.Close();
        }

        public IEnumerable<ScoringKey> Keys
        {
            get { return _scoringContainer.Keys; }
        }

        /// <summary>
        /// Only the active group is auto-saved, and only when every one of its keys is known,
        /// because GetScoringKeysToUse returns an empty list otherwise and the whole block is
        /// skipped.
        /// </summary>
        public void AutoSave(IScoringWriter writer)
        {
            //Clears temp scorings and temp revisions
            writer.ClearTemporary();

            //Gets non-saved active group scoring
            var scoringKeys = GetScoringKeysToUse(_activeMarkers.Group);

            //Checks the temp save is necessary
            if (scoringKeys.Count > 0)
            {
                // Scorings already saved are not copied into the temporary content; only the group
                // record refers to them.
                foreach (var scoringKey in scoringKeys.Where(scoringKey => !_scoringContainer.IsSaved(scoringKey)))
                {
                    //Writes the non-saved scoring into temp file
                    _scoringContainer.WriteTemporarily(scoringKey, writer);
                }

                //Writes the active group as temp into temp file
                writer.AddToTemporary(new Groups.RevisionContent(_activeMarkers.Group.Name, _activeMarkers.Group.Comments, _activeMarkers.Group.ScoringKeys, false));
            }
        }

        /// <summary>
        /// The argument must be a Scorings instance, since its private container and revisions are
        /// read directly; any other IScorings implementation makes the cast throw
        /// InvalidCastException. The returned count is the number of imported revisions, not
        /// scorings.
        /// </summary>
        public int Import(IScorings scorings, IScoringWriter writer)
        {
            var scoringsImpl = (Scorings) scorings;

            //Loads scorings
            _scoringContainer.Import(scoringsImpl._scoringContainer, writer);

            //Imports revisions
            int counter = ImportRevisions(scoringsImpl._revisions, writer);

            EventHandler scoringImportedHandler = Imported;

            if (scoringImportedHandler != null)
            {
                scoringImportedHandler(this, new EventArgs());
            }

            return counter;
        }

        public bool DeleteGroup(string name, IScoringWriter writer)
        {
            // The active group may be deleted even when it is not in Groups; any other unknown
            // name returns false before anything changes.
            var deletingActive = name == Active.Group.Name;

            if (!deletingActive && !Groups.Contains(name))
                return false;

            var group = Groups[name];
            group.MarkDeleted();

            // If Save reports nothing saved, the group stays marked deleted in memory but its
            // stored revision is left as it was, and false is returned.
            if (!Save(writer))
                return false;

            //Updates previous revision of group
            var revision = _revisions.FirstOrDefault(r => r.Content.Name == name);
            // Only the first revision with this name is marked deleted.
            if (revision != null)
            {
                revision.Content.MarkDeleted();
            }

            //Clears active scorings
            if (name == Active.Group.Name)
            {
                ((IAddRemoveMarkers) Active).Clear();
            }

            OnScoringSaved();
            return true;
        }

        /// <summary>
        /// Takes the highest-version revision of each group name from the incoming list, skips
        /// deleted ones, and renames names that already exist here. existingRevisions is a deferred
        /// query over _revisions, so every check also sees revisions added earlier in this same
        /// loop.
        /// </summary>
        internal int ImportRevisions(IEnumerable<IRevision> revisions, IScoringWriter writer)
        {
            int counter = 0;

            //Gets the latest version of each group on this file
            var existingRevisions = from r in _revisions group r by r.Content.Name into g select g.OrderByDescending(o => o.Version).First();

            foreach (var selectedRevision in (from r in revisions group r by r.Content.Name into g select g.OrderByDescending(o => o.Version).First()))
            {
                if (selectedRevision.Content.IsDeleted)
                    continue;

                //Detects existing groups and adds a suffix (like group, group_1, group_2, ..., group_N)
                var name = selectedRevision.Content.Name;
                var importCount = 0;
                var importName = name;

                // Example: with "A" and "A_1" already present, an incoming "A" tries "A", then
                // "A_1", then settles on "A_2".
                while (existingRevisions.FirstOrDefault(r => r.Content.Name == importName) != null)
                {
                    importCount++;
                    importName = string.Format("{0}_{1}", name, importCount);
                }

                // The imported revision restarts at version 0 but keeps its owner, comments,
                // creation date and keys.
                var rev = new Groups.Revision(importName, 0, selectedRevision.Owner, selectedRevision.Content.Comments, selectedRevision.DateCreated, selectedRevision.Content.Keys, selectedRevision.Content.IsDeleted);

                writer.Add(rev);
                _revisions.Add(rev);

                counter++;
            }

            return counter;
        }

        public bool IsSaved(ScoringKey key)
        {
            return _scoringContainer.IsSaved(key);
        }

        public void Load(IScoringReader reader)
        {
            var loadResults = reader.Load(_logger);
            Load(loadResults);
        }

        /// <summary>
        /// Existing scorings keep their stored data; only keys not yet in the container are added
        /// from the load results.
        /// </summary>
        public void Load(ScoringLoadResults loadResults)
        {
            //Adds new scorings on the global database
            foreach (var scoringKey in loadResults.Keys.Where(IsNewScoring))
            {
                _scoringContainer.Add(scoringKey, loadResults[scoringKey]);
            }

            //Gets the latest version of each group on all file sources
            foreach (var revision in (from r in loadResults.Revisions group r by r.Content.Name into g select g.OrderByDescending(o => o.Version).First()))
            {
                // Groups with no keys, or with any key that is not in the container, are not
                // loaded.
                if (revision.Content.Keys.Length == 0)
                    continue;

                if (!revision.Content.Keys.All(k => _scoringContainer.Keys.Contains(k)))
                    continue;

                //Adds/updates group on the revision memory
                var previous = _revisions.Find(r => r.Content.Name == revision.Content.Name);

                if (previous == null)
                {
                    _revisions.Add(revision);
                }
                else
                {
                    // Equal versions also replace: a loaded version 2 replaces an in-memory
                    // version 2, while a loaded version 1 leaves it in place.
                    if (previous.Version <= revision.Version)
                    {
                        _revisions.Remove(previous);
                        _revisions.Add(revision);
                    }
                }
            }

            //Loads active group
            if (loadResults.Active == null)
                return;

            // With an empty or unknown active name, the group starts from RevisionContent.Empty;
            // the loaded active content is then applied over it either way.
            var activeRevision = string.IsNullOrEmpty(loadResults.Active.Name) ? null : _revisions.Find(r => r.Content.Name == loadResults.Active.Name);
            var activeGroup = new Groups.ScoringGroup(activeRevision != null ? activeRevision.Content : BraneRix.ScoringEngine.Groups.RevisionContent.Empty);

            activeGroup.SetContent(loadResults.Active);
            _activeMarkers.Group = activeGroup;
        }

        private bool IsNewScoring(ScoringKey key)
        {
            return !_scoringContainer.Keys.Contains(key);
        }

        /// <summary>
        /// Unlike Load, revisions are appended without choosing the newest per name or comparing
        /// with existing entries, so one name can appear more than once; later lookups by name then
        /// find the first match.
        /// </summary>
        public void LoadAsActive(ScoringLoadResults loadResults)
        {
            foreach (var scoringKey in loadResults.Keys.Where(k => !_scoringContainer.Keys.Contains(k)))
            {
                _scoringContainer.Add(scoringKey, loadResults[scoringKey]);
            }

            foreach (var revision in loadResults.Revisions.Where(r => r.Content.Keys.Length != 0 && r.Content.Keys.All(k => _scoringContainer.Keys.Contains(k))))
            {
                _revisions.Add(revision);
            }
        }

        /// <summary>
        /// Returns true when at least one revision was committed, and raises Saved at most once per
        /// call.
        /// </summary>
        public bool Save(IScoringWriter writer)
        {
            var saved = false;

            //Registers each revision on the scoring groups
            foreach (var scoringGroup in _scoringGroups.GetGroups().Where(scoringGroup => scoringGroup.IsModified))
            {
                // A revision is recorded even when some of the group's keys are unknown, because
                // GetScoringKeysToUse then gives an empty key list; Load later skips such
                // revisions.
                var revision = GroupScoringGroups(writer, scoringGroup);
                
                if (revision != null)
                {
                    ((Groups.ScoringGroup) scoringGroup).SaveBaseline();
                    saved = true;
                }
            }

            //Saves the active scorings
            if (_activeMarkers.Group.IsModified && _activeMarkers.Group.Name != string.Empty)
            {
                var group = _activeMarkers.Group;
                var revision = GroupScoringGroups(writer, group);

                if (revision != null)
                {
                    ((MarkerScoringGroup) _activeMarkers.Group).RefreshGroup();
                    saved = true;
                }
                // The active group is removed from _scoringGroups whether or not its revision was
                // committed.
                _scoringGroups.Remove(group);
            }

            if (saved)
            {
                OnScoringSaved();
            }

            return saved;
        }

        /// <summary>
        /// Every unsaved scoring the group refers to is written before the revision that lists the
        /// group's keys is added.
        /// </summary>
        private IRevision GroupScoringGroups(IScoringWriter writer, IScoringGroup eachgroup)
        {
            var scoringKeys = GetScoringKeysToUse(eachgroup);

            //The scoring keys will be saved (both : native scorings and new scorings) and references will be set to scoring groups
            foreach ( var saveThis in scoringKeys.Where( scoringKey => !_scoringContainer.IsSaved( scoringKey ) ) )
            {
                _scoringContainer.Write( saveThis, writer );
            }

            return GroupScoringGroups(eachgroup, scoringKeys, writer);
        }

        private IRevision GroupScoringGroups(IScoringGroup savingGroup, List<ScoringKey> scoringKeys, IScoringWriter writer)
        {
            // A null writer yields no revision and leaves _revisions unchanged.
            if (writer == null)
                return null;

            IRevision savedRevision = null;

            //Makes a revision
            Groups.Revision revision = MakeRevision(savingGroup, scoringKeys);
            // When the writer does not commit the revision, the in-memory list is not updated and
            // null is returned.
            bool committed = writer.Add(revision);

            if (committed)
            {
                // A version above 0 only comes from MakeRevision finding a revision with this
                // name, so the index lookup finds that entry and replaces it in place; version 0
                // is appended.
                if (revision.Version > 0)
                {
                    var index = _revisions.FindIndex(r => r.Content.Name == revision.Content.Name);
                    _revisions[index] = revision;
                }
                else
                {
                    _revisions.Add(revision);
                }

                savedRevision = revision;
            }

            return savedRevision;
        }

        /// <summary>
        /// Example: if _revisions holds group "G" at version 3, the new revision of "G" gets
        /// version 4. An unnamed or unknown group gets version 0. The owner is left empty and the
        /// date is the local current time.
        /// </summary>
        private Groups.Revision MakeRevision(IScoringGroup savingGroup, List<ScoringKey> scoringKeys)
        {
            var version = 0;

            if (!string.IsNullOrEmpty(savingGroup.Name))
            {
                IRevision rev = _revisions.Find(r => r.Content.Name == savingGroup.Name);

                if (rev != null)
                {
                    version = rev.Version + 1;
                }
            }

            return new Groups.Revision(savingGroup.Name, version, string.Empty, savingGroup.Comments, DateTime.Now,
                                       scoringKeys, savingGroup.IsDeleted);
        }

        /// <summary>
        /// All-or-nothing: for keys [k1, k2, k3] where k2 is not in the container, the loop adds
        /// k1, hits k2, clears the list and returns it empty.
        /// </summary>
        private List<ScoringKey> GetScoringKeysToUse(IScoringGroup savingGroup)
        {
            var scoringKeys = new List<ScoringKey>();

            foreach (var scoringKey in savingGroup.ScoringKeys)
            {
                if (Keys.Contains(scoringKey))
                {
                    scoringKeys.Add(scoringKey);
                }
                else
                {
                    scoringKeys.Clear();
                    break;
                }
            }

            return scoringKeys;
        }
        #endregion
    }
}
