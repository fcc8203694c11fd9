/*
 * Holds one revision of a scoring group: a name, a deleted flag, an ordered list of scoring keys
 * and comments grouped by category. Every constructor and ReadFrom go through Initialize, which
 * copies the incoming keys and comments so an instance keeps its own lists apart from its source.
 * Add places keys by type so that Detector keys come first, then Point keys, then Range keys.
 * CompareTo returns zero only when the name, the keys in order, the comments and the deleted flag
 * all match. That is how ScoringGroup tells a working revision from a saved one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Groups {
    /// <summary>
    /// Represents a revision to a scoring group
    /// </summary>
    public class RevisionContent : IRevisionContent, IComparable<IRevisionContent>, IDbSerializable {
        /// <summary>
        /// Add keeps this list in Detector, Point, Range order, but lists passed to a constructor
        /// or read by ReadFrom are kept in the order given.
        /// </summary>
        private List<ScoringKey> _keys;
        private ScoringCommentsByCategory _comments; 

        /// <summary>
        /// Returns a fresh instance on every read, so a caller that edits it cannot change what
        /// other callers receive.
        /// </summary>
        public static RevisionContent Empty {
            get {
                return new RevisionContent();
            }
        }

        public RevisionContent() {
            Initialize("", new ScoringCommentsByCategory(), new ScoringKey[0], false);
        }

        public RevisionContent(IRevisionContent source)
            : this(source.Name, source.Comments, source.Keys, false) {}

        public RevisionContent(string name, IScoringCommentsByCategory comments, IEnumerable<ScoringKey> keys, bool deleted = false) {
            Initialize(name, comments, keys, deleted);
        }

        private void Initialize(string name, IScoringCommentsByCategory comments, IEnumerable<ScoringKey> keys,
            bool deleted) {
            Name = name;
            _comments = new ScoringCommentsByCategory(comments);
            _keys = keys == null ? new List<ScoringKey>() : new List<ScoringKey>(keys);
            IsDeleted = deleted;
        }

        /// <summary>
        /// Rejects a key the list already contains (by List.Contains equality) and returns false;
        /// otherwise inserts the key at the position for its type and returns true.
        /// </summary>
        internal bool Add(ScoringKey key) {
            if (_keys.Contains(key)) {
                return false;
            }

            var index = CalculateInsertionIndex(key.Type);
            _keys.Insert(index, key);
            return true;
        }

        internal bool Remove(ScoringKey key) {
            if (!_keys.Contains(key)) {
                return false;
            }
            _keys.Remove(key);
            return true;
        }

        internal void ClearContent() {
            _keys.Clear();
        }

        /// <summary>
        /// Example with keys [D, P, R]: a Range key goes to index 3 (the end), a Point key to index
        /// 2 (before the first Range) and a Detector key to index 1 (after the last Detector). An
        /// empty list yields 0, and a type other than these three also stays at 0, the front.
        /// </summary>
        private int CalculateInsertionIndex(ScoringType type) {
            var index = 0;
            if (_keys.Count > 0) {
                if (type == ScoringType.Range) {
                    index = _keys.Count;
                }
                else if (type == ScoringType.Point) {
                    index = _keys.Count;
                    for (var i = 0; i < _keys.Count; i++) {
                        if (_keys[i].Type == ScoringType.Range) {
                            index = i;
                            break;
                        }
                    }
                }
                else if (type == ScoringType.Detector) {
                    index = _keys.Count;
                    for (var i = 0; i < _keys.Count; i++) {
                        if (_keys[i].Type != ScoringType.Detector) {
                            index = i;
                            break;
                        }
                    }
                }
            }
            return index;
        }

        public string Name { get; private set; }

        public bool IsDeleted { get; private set; }

        /// <summary>
        /// Returns a copy, so changing the array does not alter the revision; use Add or Remove
        /// instead.
        /// </summary>
        public ScoringKey[] Keys {
            get {
                return _keys.ToArray();
            }
        }

        /// <summary>
        /// Returns the live comment object, not a copy, and ScoringGroup.AddComments writes through
        /// it.
        /// </summary>
        public IScoringCommentsByCategory Comments {
            get {
                return _comments;
            }
        }

        public bool Contains(ScoringKey key) {
            return _keys.Contains(key);
        }
        public bool Contains(string detectorName) {
            return _keys.Any(k => k.Name.Equals(detectorName));
        }

        /// <summary>
        /// The constructor copies keys and comments, and the deleted flag is set afterwards because
        /// that constructor call leaves it false.
        /// </summary>
        public IRevisionContent Clone() {
            return new RevisionContent(Name, _comments, _keys) {
                IsDeleted = IsDeleted
            };
        }

        public void MarkDeleted() {
            IsDeleted = true;
        }

        /// <summary>
        /// Keys are compared position by position, so the same keys in a different order count as
        /// different. The other revision's Comments must be a ScoringCommentsByCategory, or the
        /// cast throws InvalidCastException.
        /// </summary>
        public int CompareTo(IRevisionContent other) {
            // Check on name
            var cmp = Name.CompareTo(other.Name);
            if (cmp != 0) {
                return cmp;
            }

            // Check on keys
            var keys1 = Keys;
            var keys2 = other.Keys;
            cmp = keys1.Length.CompareTo(keys2.Length);
            if (cmp != 0) {
                return cmp;
            }
            for (var i = 0; i < keys1.Length; i++) {
                cmp = keys1[i].CompareTo(keys2[i]);
                if (cmp != 0) {
                    return cmp;
                }
            }

            // Check on comments
            cmp = _comments.CompareTo((ScoringCommentsByCategory) other.Comments);
            if (cmp != 0) {
                return cmp;
            }

            return IsDeleted.CompareTo(other.IsDeleted);
        }

        internal void SetName(string value) {
            Name = value;
        }

        DbSchema IDbSerializable.GetSchema() {
            var schema = new DbSchema("scoring", "group");
            schema.AddField("name", FieldType.Text, isIdentifier: true);
            schema.AddField("is_deleted", FieldType.Long, isIdentifier: true);
            schema.AddField("tags", FieldType.Text, isIdentifier: true);
            schema.HasMany<ScoringKey>();
            schema.HasMany<ScoringComment>();        
            return schema;
        }

        void IDbSerializable.WriteTo(Record record) {
            record["name"] = Name;
            // The flag is stored as 1 or 0, and ReadFrom treats any value above zero as deleted.
            record["is_deleted"] = IsDeleted ? 1 : 0;
            record["tags"] = "";
            record.WriteMany(_keys);
            record.WriteMany(_comments);
        }

        void IDbSerializable.ReadFrom(Record record) {
            var name = (string) record["name"];
            var isdeleted = record.Long("is_deleted") > 0;

            // Keys are rebuilt in stored order without going through Add, so no type ordering is
            // reapplied and duplicates are kept.
            var keys = new List<ScoringKey>();
            if (record.ContainsChildRecords<ScoringKey>()) {
                foreach (var childRecord in record.ChildRecords<ScoringKey>()) {
                    var key = new ScoringKey();
                    ((IDbSerializable) key).ReadFrom(childRecord);
                    keys.Add(key);
                }
            }
            var comments = new ScoringCommentsByCategory(record.ChildRecordsAsObjects<ScoringComment>());

            // Replaces the whole previous state with what was read.
            Initialize(name, comments, keys, isdeleted);
        }
    }
}
