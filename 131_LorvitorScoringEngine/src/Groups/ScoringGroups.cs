/*
 * Gives access to scoring groups by name. Stored names come from the non-deleted revisions in
 * _scorings. _active caches the ScoringGroup objects opened or created here, so a later lookup of
 * the same name returns the same object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Groups {
    public class ScoringGroups : IScoringGroups {
        private readonly IScorings _scorings;
        private readonly List<IScoringGroup> _active;

        public ScoringGroups(IScorings scorings) {
            _scorings = scorings;
            _active = new List<IScoringGroup>();
        }

        /// <summary>
        /// Adds one for the current group of _scorings.Active when it has unsaved changes, a
        /// non-empty name and no stored revision of that name.
        /// </summary>
        public int Count {
            get {
                var countInDb = Names;
                int count = countInDb.Length;
                if (_scorings.Active.Group.IsModified && _scorings.Active.Group.Name != String.Empty && !countInDb.Contains(_scorings.Active.Group.Name)) {
                    ++count;
                }

                return count;
            }
        }

        public IScoringGroup New() {
            return new ScoringGroup(RevisionContent.Empty);
        }

        /// <summary>
        /// A name is taken if a stored revision has it or a cached, non-deleted group does, both
        /// compared ordinally; a group from New() without a name is not cached.
        /// </summary>
        public IScoringGroup New(string name) {
            if (Contains(name) || _active.Any(grp => !grp.IsDeleted && String.Compare(grp.Name, name, StringComparison.Ordinal) == 0))
                throw new Exception("Group already exists");

            ScoringGroup newScoringGroup = new ScoringGroup();
            newScoringGroup.Name = name;
            _active.Add(newScoringGroup); 
            return newScoringGroup;
        }

        public IScoringGroup Open(string name) {
            if (!Contains(name)) {
                throw new ArgumentOutOfRangeException("name", string.Format("Scoring group {0} does not exist", name));
            }
            return this[name];
        }

        /// <summary>
        /// The cache lookup also matches deleted groups. Otherwise the first revision with that
        /// name is wrapped, deleted or not; when no revision has the name, FirstOrDefault yields
        /// null and reading Content throws NullReferenceException.
        /// </summary>
        public IScoringGroup this[string name] {
            get {
                var activeGroup = _active.Find(grp => grp.Name == name);
                if (activeGroup != null)
                    return activeGroup;
                var result = new ScoringGroup(_scorings.Revisions.FirstOrDefault(rev => rev.Content.Name == name).Content);
                _active.Add(result);
                return result;
            }
        }

        public string[] Names {
            get {
                return _scorings.Revisions.Where(rev => !rev.Content.IsDeleted).Select(revision => revision.Content.Name).ToArray();
            }
        }

        public bool Contains(string name) {
            return Names.Any(nm => String.Compare(nm, name, StringComparison.Ordinal) == 0);
        }

        public bool ContainsMatch(string name) {
            return false;
        }

        internal IEnumerable<IScoringGroup> Active {
            get {
                return _active;
            }
        }

        /// <summary>
        /// Drops the first cached group with that name so the next indexer read rebuilds it from
        /// the revisions; a name that is not cached is ignored.
        /// </summary>
        internal void UpdateActive(IScoringGroup group) {
            var index = _active.FindIndex(sgroup => sgroup.Name == group.Name);
            if (index < 0) {
                return;
            }
            _active.RemoveAt(index);
        }
    }
}
