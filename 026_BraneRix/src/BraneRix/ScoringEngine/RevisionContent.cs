/*
 * Holds a revision's name, deleted flag, ordered scoring keys, rules, tags and comments.
 * Initialize copies incoming collections into private lists, and the Keys and Rules getters hand
 * out new arrays, so outside code changes the content only through the internal mutators. AddKey
 * keeps keys grouped by scoring type, and AddRule keeps at most one rule per Target. CompareTo
 * orders contents field by field. Database I/O writes the scalar columns plus child records for
 * keys and comments; rules are not written.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine {	
	public class RevisionContent: IRevisionContent, IComparable<IRevisionContent>, IDbSerializable {
		#region private attributes
		string name;
		bool isDeleted;
		List<ScoringKey> keys;
		List<IScoringRule> rules;
		ScoringTags tags;
		ScoringCommentsByCategory comments;
		#endregion

		#region factory methods, construction, disposition and initilization
		public RevisionContent() {
			Initialize(string.Empty, string.Empty, new ScoringCommentsByCategory(), new ScoringKey[] {}, new IScoringRule[] {}, false);
		}
		public RevisionContent(IRevisionContent source) : this(source.Name, source.Tags.ToString(), source.Comments, source.Keys, source.Rules, source.IsDeleted) {

		}
		public RevisionContent(string name, string tags, IScoringCommentsByCategory comments, IEnumerable<ScoringKey> keys, IEnumerable<IScoringRule> rules, bool deleted) {
			Initialize(name, tags, comments, keys, rules, deleted);
		}
		public static RevisionContent Empty { get { return new RevisionContent(); } }
		#endregion
		#region other internal methods
		private void Initialize(string name, string tags, IScoringCommentsByCategory comments, IEnumerable<ScoringKey> keys, IEnumerable<IScoringRule> rules, bool deleted) {
			this.name = name;
			// Tags are parsed from their string form, and comments are wrapped in a new
			// ScoringCommentsByCategory.
			this.tags = new ScoringTags(tags);
			this.comments = new ScoringCommentsByCategory(comments);
			// Null key or rule collections become empty lists; non-null ones are copied.
			if ( keys == null ) {
				this.keys = new List<ScoringKey>();
			} else {
				this.keys = new List<ScoringKey>(keys);
			}
			if ( rules == null ) {
				this.rules = new List<IScoringRule>();
			} else {
				this.rules = new List<IScoringRule>(rules);
			}
			this.isDeleted = deleted;
		}
		#endregion
		#region IRevisionContent members
		public string Name { get { return name; } }
		public bool IsDeleted { get { return isDeleted; } }
		/// <summary>
		/// Returns a new array on each call, so editing it leaves the content unchanged.
		/// </summary>
		public ScoringKey[] Keys { get { return keys.ToArray(); } }
		public IScoringRule[] Rules { get { return rules.ToArray(); } }
		public bool Contains(ScoringKey key) { return keys.Contains(key); }
		public ScoringTags Tags { get { return tags; } }
		public IScoringCommentsByCategory Comments { get { return comments; } }
		public IRevisionContent Clone() {
			// The clone gets its own key and rule lists, because Initialize copies the lists
			// passed here.
			return new RevisionContent(name, tags.ToString(), this.comments, this.keys, this.rules, this.isDeleted);
		}
		/// <summary>
		/// Fields are compared in this order: name, key count, keys pairwise, rule count, rules
		/// pairwise, deleted flag, tag string, comments. For example, equal names with 2 keys
		/// against 3 return a negative value before any key is compared.
		/// </summary>
		public int CompareTo(IRevisionContent other) {
			int result = name.CompareTo(other.Name);
			if ( result == 0 ) {
				ScoringKey[] thisKeys = Keys;
				ScoringKey[] anotherKeys = other.Keys;
				result = thisKeys.Length.CompareTo(anotherKeys.Length);
				if ( result == 0 ) {
					for ( int i = 0; i < thisKeys.Length; i++ ) {
						result = thisKeys[i].CompareTo(anotherKeys[i]);
						if ( result != 0 ) {
							break;
						}
					}
					if ( result == 0 ) {
						IScoringRule[] thisRules = Rules;
						IScoringRule[] anotherRules = other.Rules;
						result = thisRules.Length.CompareTo(anotherRules.Length);
						if ( result == 0 ) {
							for ( int i = 0; i < thisRules.Length; i++ ) {
								result = thisRules[i].CompareTo(anotherRules[i]);
								if ( result != 0 ) {
									break;
								}
							}
							if ( result == 0 ) {
								result = IsDeleted.CompareTo(other.IsDeleted);
								if ( result == 0 ) {
									result = tags.ToString().CompareTo(other.Tags.ToString());
									if ( result == 0 ) {
										// The cast throws if the other content's comments are not
										// a ScoringCommentsByCategory.
										result = comments.CompareTo((ScoringCommentsByCategory)other.Comments);
									}
								}
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// A duplicate key is rejected with false and the list is left unchanged; otherwise
		/// SearchPosition picks the slot.
		/// </summary>
		internal bool AddKey(ScoringKey key) {
			if ( keys.Contains(key) ) {
				return false;
			}
			int insertPosition = SearchPosition(key.Type);
			keys.Insert(insertPosition, key);
			return true;
		}
		internal void AddRule(IScoringRule rule) {
			// Rules are unique per Target (compared with ==): a new rule replaces any rule with
			// the same Target and always goes to the end.
			IScoringRule existingRule = rules.Find(delegate(IScoringRule current) {
				return current.Target == rule.Target;
			});
			if ( existingRule != null ) {
				rules.Remove(existingRule);
			}
			rules.Add(rule);

		}
		internal void SetName(string name) {
			this.name = name;
		}
		internal void SetTags(string tags) {
			this.tags = new ScoringTags(tags);
		}
		internal bool Remove(IScoringRule rule) {
			// Matches only by ==, not by Target, so an equal but distinct rule object is not
			// removed.
			IScoringRule existingRule = rules.Find(delegate(IScoringRule current) {
				return current == rule;
			});
			if ( existingRule != null ) {
				rules.Remove(existingRule);
				return true;
			}
			return false;
		}
		internal bool Remove(ScoringKey key) {
			if ( keys.Contains(key) ) {
				keys.Remove(key);
				return true;
			}
			return false;
		}	
		internal void Clear() {
			keys.Clear();
			rules.Clear();
		}
		/// <summary>
		/// Keeps keys grouped in this order: BitAnd, then Cumulative, then Override. BitAnd goes
		/// before the first non-BitAnd key, Cumulative before the first Override, and Override at
		/// the end. Any other type, or an empty list, gives position 0. For example, adding
		/// Cumulative to [BitAnd, Cumulative, Override] inserts at 2.
		/// </summary>
		private int SearchPosition(ScoringType type) {
			int position = 0;
			if ( keys.Count > 0 ) {
				if ( type == ScoringType.Override ) {
					position = keys.Count;
				} else if ( type == ScoringType.Cumulative ) {
					position = keys.Count;
					for ( int i = 0; i < keys.Count; ++i ) {
						if ( keys[i].Type == ScoringType.Override ) {
							position = i;
							break;
						}
					}
				} else if ( type == ScoringType.BitAnd ) {
					position = keys.Count;
					for ( int i = 0; i < keys.Count; ++i ) {
						if ( keys[i].Type != ScoringType.BitAnd ) {
							position = i;
							break;
						}
					}
				}
			}
			return position;
		}
		internal void SetAsDeleted() { isDeleted = true; }
		#endregion
		#region IDbSerializable Members
		DbSchema IDbSerializable.GetSchema() {
			DbSchema result = new DbSchema(Constants.T_REVISION_CONTENT, Constants.T_REVISION_CONTENT);
			result.AddField(Constants.C_NAME, FieldType.Text, true);
			result.AddField(Constants.C_ISDELETED, FieldType.Boolean, true);
			result.AddField(Constants.C_TAGS, FieldType.Text, true);
			// Keys and comments are stored as child records rather than columns.
			result.HasMany<ScoringKey>();
			result.HasMany<ScoringComment>();
			return result;
		}
		void IDbSerializable.WriteTo(Record record) {
			record[Constants.C_NAME] = name;
			// Stored as 1 or 0; ReadFrom treats any value above zero as deleted.
			record[Constants.C_ISDELETED] = (isDeleted)? 1 : 0;
			record[Constants.C_TAGS] = tags.ToString();
			record.WriteMany<ScoringKey>(keys);
			record.WriteMany<ScoringComment>(comments);
		}
		void IDbSerializable.ReadFrom(Record record) {
			string tempName = (string)record[Constants.C_NAME];
			string tempTags = (string)record[Constants.C_TAGS];
			bool 
				tempIsDeleted = (record.Long(Constants.C_ISDELETED) > 0);
			ScoringKey[] tempKeys = record.ReadMany<ScoringKey>();
			ScoringCommentsByCategory tempComments = new ScoringCommentsByCategory(record.ChildRecordsAsObjects<ScoringComment>());
			// Rules are not persisted, so content read back starts with no rules.
			Initialize(tempName, tempTags, tempComments, tempKeys, new IScoringRule[] {}, tempIsDeleted);
		}
		#endregion
	}
}
