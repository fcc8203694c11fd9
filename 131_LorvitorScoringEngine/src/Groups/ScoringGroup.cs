/*
 * Tracks a scoring group as two revisions: a working copy that edits change and a base copy
 * holding the last saved state. IsModified compares the two, and Saved copies working into base.
 * Revert removes keys that are in working but not in base, newest first. Updated is raised after
 * initialization, comment additions and key changes, and KeysModified when keys are added,
 * removed, reverted or cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Groups {
    public class ScoringGroup : IScoringGroup {
        private RevisionContent _working;
        private RevisionContent _base;

        /// <summary>
        /// The keys are reversed before being stored and skip the type ordering, so the last key
        /// passed ends up first.
        /// </summary>
        public ScoringGroup(params ScoringKey[] keys) : this(new RevisionContent("", null, Enumerable.Reverse(keys), false)) {}

        public ScoringGroup(IRevisionContent content) {
            Initialize(content);
        }

        public ScoringGroup() : this(RevisionContent.Empty) {}

        public event EventHandler Updated;
        public event EventHandler KeysModified;

        /// <summary>
        /// Replaces only the working copy and raises no event; the base is kept, so IsModified
        /// reports the difference.
        /// </summary>
        public void UpdateContent(IRevisionContent content) {
            _working = new RevisionContent(content);
        }

        /// <summary>
        /// Working and base are separate copies, so editing one leaves the other as it was.
        /// </summary>
        internal void Initialize(IRevisionContent content) {
            _working = new RevisionContent(content);
            _base = new RevisionContent(content);
            RaiseUpdated();
        }

        private void RaiseUpdated() {
            if (Updated != null) {
                Updated(this, EventArgs.Empty);
            }
        }

        internal void Saved() {
            _base = (RevisionContent)_working.Clone();
        }

        public string Name {
            get { return _working.Name; }
            set { _working.SetName(value); }
        }

        public IScoringCommentsByCategory Comments {
            get { return _working.Comments; }
        }

        /// <summary>
        /// The cast holds because the category indexer returns a ScoringComments, and that indexer
        /// also creates the category when it is absent.
        /// </summary>
        public void AddComments(ScoringCommentCategory category, string key, string comment) {
            ((ScoringComments)_working.Comments[category]).Add(key, comment);
            RaiseUpdated();
        }

        /// <summary>
        /// True when the group holds no keys.
        /// </summary>
        public bool IsEmpty {
            get { return _working.Keys.Length == 0; }
        }

        public ScoringKey[] ScoringKeys {
            get { return _working.Keys; }
        }

        public void MarkDeleted() {
            _working.MarkDeleted();
        }

        public bool IsDeleted {
            get {
                return _working.IsDeleted;
            }
        }

        public bool Add(ScoringKey key) {
            if (_working.Add(key)) {
                if (KeysModified != null) {
                    KeysModified(this, new EventArgs());
                }
                RaiseUpdated();
                return true;
            }
            return false;
        }


        public bool Remove(ScoringKey key) {
            if (_working.Remove(key)) {
                if (KeysModified != null) {
                    KeysModified(this, new EventArgs());
                }
                RaiseUpdated();
                return true;
            }
            return false;
        }


        public bool Contains(ScoringKey key) {
            return _working.Contains(key);
        }

        public bool Contains(string detectorName) {
            return _working.Contains(detectorName);
        }

        public bool IsModified {
            get {
                return _working.CompareTo(_base) != 0;
            }
        }

        /// <summary>
        /// Example: base [D1], working [D1, P1, P2, R1], with P1, P2 and R1 created in that order
        /// by one owner. The first call removes R1 and stops because R1 is not a Point key. The
        /// next call removes P2 and then P1, after which working equals base, and it returns [P2,
        /// P1]. Only added keys are undone: the name, comments, removed keys and the deleted flag
        /// stay as they are, and Updated is not raised.
        /// </summary>
        public ScoringKey[] Revert() {
            // Normally return keys in order of recency
            var reverted = new List<ScoringKey>();
            if (_base == null) {
                Clear();
            }
            else {
                ScoringKey lastReverted = null;
                while (_working.CompareTo(_base) != 0) {
                    lastReverted = RevertSingle(lastReverted);
                    if (lastReverted == null) break;
                    reverted.Add(lastReverted);
                    if (lastReverted.Type != ScoringType.Point) {
                        break;
                    }
                }
                if (reverted.Count > 0 && KeysModified != null) {
                    KeysModified(this, new EventArgs());
                }
            }
            return reverted.ToArray();
        }

        private ScoringKey RevertSingle(ScoringKey lastReverted) {
            ScoringKey mostRecent = null;
            foreach (var key in _working.Keys) {
                if (!_base.Contains(key)) {
                    // Using >= lets the later key in list order win when creation times are equal.
                    if (mostRecent == null || key.DateCreated >= mostRecent.DateCreated) {
                        mostRecent = key;
                    }
                }
            }
            
            // Keys reverted together must share type and owner
            if (lastReverted != null && (mostRecent == null || lastReverted.Type != mostRecent.Type || lastReverted.Owner != mostRecent.Owner)) return null;
           
            // When nothing was found, Remove(null) finds no match and null is returned, which ends
            // the loop in Revert.
            _working.Remove(mostRecent);
            return mostRecent;
        }

        public void Clear() {
            // True when anything differs from an empty revision, not only the keys; Initialize
            // then resets both copies, so IsModified becomes false.
            var hadKeys = _working.CompareTo(RevisionContent.Empty) != 0;
            Initialize(RevisionContent.Empty);
            if (hadKeys && KeysModified != null) {
                KeysModified(this, new EventArgs());
            }
        }

        /// <summary>
        /// Empties the working keys only, raises no events and leaves the base as it was.
        /// </summary>
        public void ClearContent() {
            _working.ClearContent();
        }

        /// <summary>
        /// Max and Min throw InvalidOperationException when the group has no keys.
        /// </summary>
        public DateTime DateModified {
            get {
                return ScoringKeys.Max(key => key.DateCreated);
            }
        }

        public DateTime DateCreated {
            get {
                return ScoringKeys.Min(key => key.DateCreated);
            }
        }
    }
}
