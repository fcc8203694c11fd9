/*
 * Pairs a version number, an owner and a creation time with a RevisionContent that holds the name,
 * tags, comments, keys, rules and deleted flag. Every constructor, and ReadFrom, funnels into
 * Initialize, which builds a fresh content object. Ordering compares version, then owner, then
 * creation time, then content. For storage, the content's schema is taken, renamed to the
 * scoring-boards table and extended with three columns. Writing stores the revision's own fields
 * and then the content. Reading parses into a temporary content and re-initializes from it.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine {	
	public class Revision: IRevision, IComparable<IRevision>, IDbSerializable {
		#region private attributes
		int version;
		string owner;
		DateTime dateCreated;
		RevisionContent content;
		#endregion

		#region factory methods, construction, disposition and initilization
		public Revision(string name, int version, string owner, string tags, IScoringCommentsByCategory comments, DateTime dateCreated, IEnumerable<ScoringKey> keys, IEnumerable<IScoringRule> rules, bool deleted) {
			Initialize(name, version, owner, tags, comments, dateCreated, keys, rules, deleted);
		}
		public Revision(string name, int revision, string owner, string tags, IScoringCommentsByCategory comments, DateTime dateCreated, IEnumerable<ScoringKey> keys, IEnumerable<IScoringRule> rules) : this(name, revision, owner, tags, comments, dateCreated, keys, rules, false) {}
		internal Revision(IRevision revision) {
			Revision temp = (Revision)revision;
			Initialize(revision.Content.Name, revision.Version, revision.Owner, revision.Content.Tags.ToString(), revision.Content.Comments, revision.DateCreated, revision.Content.Keys, revision.Content.Rules, revision.Content.IsDeleted);
		}
		internal Revision(string name, int version, string owner, string tags, IScoringCommentsByCategory comments, DateTime dateCreated) : this(name, version, owner, tags, comments, dateCreated, null, null, false) {}
		/// <summary>
		/// Gives a placeholder revision: version -1, empty owner and tags, DateTime.MinValue, and
		/// no keys or rules.
		/// </summary>
		internal Revision(string name) : this(name, -1, string.Empty, string.Empty, new ScoringCommentsByCategory(), DateTime.MinValue) {}
		public Revision() : this(string.Empty) {}
		/// <summary>
		/// Builds a new object on every access, so callers never share one mutable empty revision.
		/// </summary>
		public static IRevision Empty { get { return new Revision(string.Empty, -1, string.Empty, string.Empty, new ScoringCommentsByCategory(), DateTime.MinValue); } }
		#endregion
		#region other internal methods
		private void Initialize(string name, int version, string owner, string tags, IScoringCommentsByCategory comments, DateTime dateCreated, IEnumerable<ScoringKey> keys, IEnumerable<IScoringRule> rules, bool deleted) {
			this.version = version;
			this.owner = owner;
			this.dateCreated = dateCreated;
			// RevisionContent copies keys and rules into its own lists, so later changes to the
			// caller's collections do not reach this revision.
			this.content = new RevisionContent(name, tags, comments, keys, rules, deleted);
		}
		#endregion
		#region IRevision members
		public int Version { get { return version; } }
		public string Owner { get { return owner; } }
		/// <summary>
		/// Only the keys count here; a revision with a name, rules or comments but no keys still
		/// reports empty.
		/// </summary>
		public bool IsEmpty { get { return content.Keys.Length == 0; } }
		public IRevision Previous { get { return null; } }
		public DateTime DateCreated { get { return dateCreated; } }
		public IRevisionContent Content { get { return content; } }
		/// <summary>
		/// Comparison is lexicographic: for example, version 2 against version 3 returns a negative
		/// value without comparing owners.
		/// </summary>
		public int CompareTo(IRevision other) {
			int result = version.CompareTo(other.Version);
			if ( result == 0 ) {
				result = owner.CompareTo(other.Owner);
				if ( result == 0 ) {
					result = DateCreated.CompareTo(other.DateCreated);
					if ( result == 0 ) {
						result = content.CompareTo(other.Content);
					}
				}
			}
			return result;
		}
		#endregion
		#region IDbSerializable Members
		DbSchema IDbSerializable.GetSchema() {
			DbSchema schema = ((IDbSerializable)content).GetSchema();
			schema.Name = Constants.T_SCORING_BOARDS;
			schema.AddField(Constants.C_VERSION, FieldType.Number, true);
			schema.AddField(Constants.C_OWNER, FieldType.Text, true);
			// The date is stored as a tick count; ReadFrom rebuilds it with new DateTime(ticks),
			// so the DateTimeKind is not preserved.
			schema.AddField("datecreated", FieldType.BigInt, true);
			return schema;
		}
		void IDbSerializable.WriteTo(Record record) {
			record[Constants.C_VERSION] = version;
			record[Constants.C_OWNER] = owner;
			record["datecreated"] = dateCreated.Ticks;
			((IDbSerializable)content).WriteTo(record);
		}
		void IDbSerializable.ReadFrom(Record record) {
			RevisionContent tempContent = new RevisionContent();
			((IDbSerializable)tempContent).ReadFrom(record);
			int tempVersion = Convert.ToInt32(record[Constants.C_VERSION]);
			string tempOwner = (string)record[Constants.C_OWNER];
			DateTime tempDate = new DateTime(record.Long("datecreated"));
			// Content read from a record never has rules, so a revision loaded this way has none
			// either.
			Initialize(tempContent.Name, tempVersion, tempOwner, tempContent.Tags.ToString(), tempContent.Comments, tempDate, tempContent.Keys, tempContent.Rules, tempContent.IsDeleted);
		}
		#endregion
	}
}
