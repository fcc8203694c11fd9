/*
 * Holds one revision of a scoring group: a name, a deleted flag, an ordered key list and comments
 * grouped by category. Every constructor and ReadFrom go through Revision, which copies the
 * incoming keys and comments, so the instance shares no list or comment dictionary with the
 * caller. TryAddKey places each new key according to its type. CompareTo gives the full value
 * comparison that ScoringGroup uses to detect changes. The IDbSerializable members map the same
 * state to a record with child key and comment records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine.Groups {
    public class RevisionContent : IComparable<IRevisionContent>, IDbSerializable,
            IRevisionContent {
        private List<ScoringKey> keys;
        private ScoringCommentsByCategory comments;
        private string name;
        private bool deleted;

        #region Constructors

        public RevisionContent() {
            this.Revision(string.Empty, new ScoringCommentsByCategory(),
                new ScoringKey[0], false);
        }

        /// <summary>
        /// Always starts with IsDeleted false, unlike Clone, which keeps the flag.
        /// </summary>
        public RevisionContent(IRevisionContent source)
            : this(source.Name, source.Comments, source.Keys, false) {
        }

        public RevisionContent(string name, IScoringCommentsByCategory comments,
                IEnumerable<ScoringKey> keys, bool deleted = false) {
            this.Revision(name, comments, keys, deleted);
        }

        /// <summary>
        /// Returns a fresh instance on every read, so mutating it affects no other caller.
        /// </summary>
        public static RevisionContent Empty {
            get { return new RevisionContent(); }
        }

        /// <summary>
        /// Replaces every field. A null keys sequence becomes an empty list, and null comments
        /// become an empty collection.
        /// </summary>
        private void Revision(string name, IScoringCommentsByCategory comments,
                IEnumerable<ScoringKey> keys, bool deleted) {
            this.AssignName(name);
            this.comments = new ScoringCommentsByCategory(comments);
            this.keys = keys == null ? new List<ScoringKey>() : new List<ScoringKey>(keys);
            this.Deleted(deleted);
        }
        #endregion Constructors

        #region Key Accessors

        /// <summary>
        /// Duplicates are judged by the list's equality check and rejected, so each key appears
        /// only once.
        /// </summary>
        internal bool TryAddKey(ScoringKey key) {
            if (keys.Contains(key)) return false;

            var insertAt = GetInsertionIndex(key.Type);
            keys.Insert(insertAt, key);
            return true;
        }

        internal bool TryRemoveKey(ScoringKey key) {
            if (!keys.Contains(key)) return false;

            keys.Remove(key);
            return true;
        }

        internal void ClearKeys() { keys.Clear(); }

        /// <summary>
        /// Any type other than the three handled below, and any key added to an empty list, goes to
        /// index 0. Example with [Adj, X, Pref, Arb]: a new AdjMarker lands at 1 (the first
        /// non-AdjMarker), a PrefMarker at 3 (the first OrderArbiter, or the end if there is none),
        /// and an OrderArbiter at 4 (the end).
        /// </summary>
        private int GetInsertionIndex(ScoringType type) {
            var index = 0;
            if (keys.Count > 0) {
                if (type == ScoringType.OrderArbiter)
                    index = keys.Count;

                else if (type == ScoringType.PrefMarker) {
                    index = keys.Count;
                    for (var i = 0; i < keys.Count; i++) {
                        if (keys[i].Type == ScoringType.OrderArbiter) {
                            index = i;
                            break;
                        }
                    }
                }
                else if (type == ScoringType.AdjMarker) {
                    index = keys.Count;
                    for (var i = 0; i < keys.Count; i++) {
                        if (keys[i].Type != ScoringType.AdjMarker) {
                            index = i;
                            break;
                        }
                    }
                }
            }
            return index;
        }
        #endregion Key Accessors

        #region Properties

        public string Name { get { return name; } }

        private void AssignName(string value) { name = value; }

        public bool IsDeleted { get { return deleted; } }

        private void Deleted(bool value) { deleted = value; }

        /// <summary>
        /// Returns a new array on each call, so callers cannot change the internal list. Comments,
        /// by contrast, returns the live object.
        /// </summary>
        public ScoringKey[] Keys { get { return keys.ToArray(); } }

        public IScoringCommentsByCategory Comments { get { return comments; } }

        #endregion Properties

        #region Instance Methods

        public bool Contains(ScoringKey key) { return keys.Contains(key); }

        public IRevisionContent Clone() {
            return new RevisionContent(Name, comments, keys, IsDeleted);
        }

        public void MarkDeleted() { Deleted(true); }

        #endregion Instance Methods

        #region IComparable<IRevisionContent> Implementation

        /// <summary>
        /// Orders by Name, then key count, then keys pairwise in list order, then comments, then
        /// IsDeleted with false first. Zero means every part matches. other.Comments must be a
        /// ScoringCommentsByCategory because of the cast.
        /// </summary>
        public int CompareTo(IRevisionContent other) {
            var c = Name.CompareTo(other.Name);
            if (c == 0) {
                var keys = Keys;
                var otherKeys = other.Keys;

                c = keys.Length.CompareTo(otherKeys.Length);
                int i;
                if (c == 0) {

                    for (i = 0; i < keys.Length; i++) {
                        c = keys[i].CompareTo(otherKeys[i]);
                        if (c != 0)
                            break;
                    }
                    if (c == 0) {
                        c = comments.CompareTo((ScoringCommentsByCategory)other.Comments);
                        if (c == 0)
                            c = IsDeleted.CompareTo(other.IsDeleted);
                    }
                }
            }
            return c;
        }
        #endregion IComparable<IRevisionContent> Implementation

        #region IDbSerializable Implementation
        internal void SetName(string name) {
            AssignName(name);
        }

        DbSchema IDbSerializable.GetSchema() {
            var schema = new DbSchema(Strings.CollectionKeyName, Strings.TableRevisions);
            schema.AddField(Strings.PropName, FieldType.String, true);
            schema.AddField(Strings.PropDeleted, FieldType.Integer, true);
            schema.AddField("Domain", FieldType.String, true);
            schema.HasMany<ScoringKey>();
            schema.HasMany<ScoringComment>();
            return schema;
        }

        /// <summary>
        /// IsDeleted is stored as 1 or 0, and Domain is always written empty. ReadFrom treats any
        /// Deleted value above zero as true.
        /// </summary>
        void IDbSerializable.WriteTo(Record record) {
            record[Strings.PropName] = Name;
            record[Strings.PropDeleted] = IsDeleted ? 1 : 0;
            record["Domain"] = string.Empty;
            record.WriteMany(keys);
            record.WriteMany(comments);
        }

        /// <summary>
        /// Keys keep the order of the child records and are not re-placed by GetInsertionIndex.
        /// Revision then copies the rebuilt keys and comments again.
        /// </summary>
        void IDbSerializable.ReadFrom(Record record) {
            string name = (string)record[Strings.PropName];
            bool deleted = record.Long(Strings.PropDeleted) > 0;

            var keys = new List<ScoringKey>();
            if (record.ContainsChildRecords<ScoringKey>()) {
                foreach (var chRecord in record.ChildRecords<ScoringKey>()) {
                    var key = new ScoringKey();
                    ((IDbSerializable)key).ReadFrom(chRecord);
                    keys.Add(key);
                }
            }

            var comments = new ScoringCommentsByCategory(
                record.ChildRecordsAsObjects<ScoringComment>());

            this.Revision(name, comments, keys, deleted);
        }

        #endregion IDbSerializable Implementation
    }
}
