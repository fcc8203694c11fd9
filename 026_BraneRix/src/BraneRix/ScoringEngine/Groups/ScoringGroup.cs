/*
 * Keeps an editable scoring group as two RevisionContent copies: current, which edits act on, and
 * source, the baseline set by Load or SaveBaseline. IsModified and Revert compare the two with
 * RevisionContent.CompareTo. Add and Remove raise KeysModified and then Updated only when the key
 * list changed. SetContent, ClearContent, MarkDeleted and the Name setter change current without
 * raising any event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.ScoringEngine.Groups {
    public class ScoringGroup : IScoringGroup {
        private RevisionContent current;
        private RevisionContent source;

        public event EventHandler Updated;
        public event EventHandler KeysModified;

        /// <summary>
        /// Keys are stored in reverse argument order rather than placed by GetInsertionIndex, with
        /// an empty name and no comments.
        /// </summary>
        internal ScoringGroup(params ScoringKey[] keys) :
            this(new RevisionContent(string.Empty, null, System.Linq.Enumerable.Reverse(keys), false)) {
        }

        internal ScoringGroup(IRevisionContent revision) { this.Load(revision); }

        internal ScoringGroup() : this(RevisionContent.Empty)  { }

        /// <summary>
        /// Only current is replaced, so the baseline stays and IsModified reports the difference.
        /// </summary>
        internal void SetContent(IRevisionContent revision) {
            current = new RevisionContent(revision);
        }

        /// <summary>
        /// Each field gets its own copy, so edits to current never reach source.
        /// </summary>
        internal void Load(IRevisionContent revision) {
            current = new RevisionContent(revision);
            source = new RevisionContent(revision);
            OnGroupUpdated();
        }

        private void OnGroupUpdated() {
            if (Updated != null) Updated(this, EventArgs.Empty);
        }

        internal void SaveBaseline() { source = (RevisionContent)current.Clone(); }

        public string Name { get { return current.Name; } 
            set { current.SetName(value); }
        }

        public IScoringCommentsByCategory Comments { get { return current.Comments; } }
        public void AddComments(ScoringCommentCategory category, string key, string comment) {
            // Direct reference to the group's comments collection
            ((ScoringComments)current.Comments[category]).Add(key, comment);
            OnGroupUpdated();
        }

        /// <summary>
        /// This returns true when the group holds no keys.
        /// </summary>
        public bool IsEmpty { get { return current.Keys.Length == 0; } }

        public ScoringKey[] ScoringKeys { get { return current.Keys; } }

        public void MarkDeleted() { current.MarkDeleted(); }
        public bool IsDeleted { get { return current.IsDeleted; } }

        public bool Add(ScoringKey key) {
            if (current.TryAddKey(key)) {
                if (KeysModified != null) KeysModified(this, new EventArgs());
                OnGroupUpdated();
                return true;
            }
            return false;
        }

        public bool Remove(ScoringKey key) {
            if (current.TryRemoveKey(key)) {
                if (KeysModified != null) KeysModified(this, new EventArgs());
                OnGroupUpdated();
                return true;
            }
            return false;
        }

        public bool Contains(ScoringKey key) {
            return current.Contains(key);
        }

        public bool IsModified {
            get { return current.CompareTo(source) != 0; }
        }

        /// <summary>
        /// Undoes only keys added since the baseline, newest first; removed keys are not restored.
        /// After a PrefMarker it continues only while the next newest added key has the same Type
        /// and Owner, and any other type stops it. Example: if P1 and then P2, both PrefMarker keys
        /// of owner A, were added after the baseline, P2 is removed first, then P1, and the result
        /// is [P2, P1].
        /// </summary>
        public ScoringKey[] Revert() {
            var changedKeys = new List<ScoringKey>();
            if (source == null) {
                Clear();

            } else {
                ScoringKey lastPopped = null;
                while (current.CompareTo(source) != 0) {
                    lastPopped = RevertKey(lastPopped);
                    if (lastPopped == null)
                        break;

                    changedKeys.Add(lastPopped);
                    if (lastPopped.Type != ScoringType.PrefMarker)
                        break;
                }
                if (changedKeys.Count > 0 && KeysModified != null) KeysModified(this, new EventArgs());
            }
            return changedKeys.ToArray();
        }

        /// <summary>
        /// Ties on DateCreated go to the later key in the list because of &gt;=. Returns null and
        /// removes nothing when there is no candidate, or when the candidate differs from
        /// lastPopped in Type or Owner.
        /// </summary>
        private ScoringKey RevertKey(ScoringKey lastPopped) {
            ScoringKey candidate = null;

            foreach (var key in current.Keys) {
                if (!source.Contains(key)) {
                    if (candidate == null || key.DateCreated >= candidate.DateCreated) {
                        candidate = key;
                    }
                }
            }

            var revert = lastPopped == null ||
                (candidate != null && lastPopped.Type == candidate.Type &&
                    lastPopped.Owner == candidate.Owner);
            if (!revert) return null;

            current.TryRemoveKey(candidate);
            return candidate;
        }

        /// <summary>
        /// changed covers name and comments too, so clearing a named group with no keys still
        /// raises KeysModified. Load also resets the baseline and raises Updated.
        /// </summary>
        public void Clear() {
            var changed = current.CompareTo(RevisionContent.Empty) != 0;
            this.Load(RevisionContent.Empty);

            if (changed && KeysModified != null) KeysModified(this, new EventArgs());
        }

        public void ClearContent() {
            current.ClearKeys();
        }

        /// <summary>
        /// Enumerable.Max throws InvalidOperationException on a group with no keys, and DateCreated
        /// has the same precondition.
        /// </summary>
        public DateTime DateModified {
            get {
                var keys = ScoringKeys;
                return keys.Max(key => key.DateCreated);
            }
        }

        public DateTime DateCreated {
            get {
                var keys = ScoringKeys;
                return keys.Min(key => key.DateCreated);
            }
        }
    }
}
