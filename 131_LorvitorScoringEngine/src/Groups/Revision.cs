/*
 * Holds one versioned revision of a scoring group: a version number, an owner and a creation time
 * wrapped around a RevisionContent that carries the name, comments, keys and deleted flag. Every
 * constructor and the database read go through Initialize, so the content is always built as a new
 * RevisionContent. Revisions sort by version, then owner, then creation time, then content. They
 * persist as a "revision" record that adds three fields to the content's own schema.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Groups
{
	public class Revision : IRevision, IDbSerializable
	{
		#region Construction
		private DateTime _dateCreated;
		private RevisionContent _content;

		/// <summary>
		/// Keys may be null, as the shorter internal constructor passes, and deleted defaults to
		/// false.
		/// </summary>
		public Revision(string name, int version, string owner, IScoringCommentsByCategory comments, DateTime dateCreated, IEnumerable<ScoringKey> keys, bool deleted = false)
		{
            Initialize(name, version, owner, comments, dateCreated, keys, deleted);
		}

	    /// <summary>
	    /// Shared setup for every constructor and for ReadFrom, so a database read fully replaces
	    /// the revision's earlier state.
	    /// </summary>
	    void Initialize(string name, int version, string owner, IScoringCommentsByCategory comments, DateTime dateCreated, IEnumerable<ScoringKey> keys, bool isDeleted)
	    {
	        Version = version;
            Owner = owner;
            _dateCreated = dateCreated;
	        _content = new RevisionContent(name, comments, keys, isDeleted);
	    }

        internal Revision(IRevision src)
        {
            // Copies through the source's content fields into a new RevisionContent rather than
            // keeping src.Content itself.
            Initialize(src.Content.Name, src.Version, src.Owner, src.Content.Comments, src.DateCreated, src.Content.Keys, src.Content.IsDeleted);
        }

		internal Revision(string name, int revision, string owner, IScoringCommentsByCategory comments, DateTime dateCreated)
			: this(name, revision, owner, comments, dateCreated, null, false)
		{
		}

		/// <summary>
		/// A disconnected revision: version -1, empty owner, empty comments and DateTime.MinValue
		/// as its creation time.
		/// </summary>
		internal Revision(string name)
			: this(name, DisconnectedRevisionNumber, string.Empty, new ScoringCommentsByCategory(), DateTime.MinValue)
		{
		}

		public Revision()
			: this(string.Empty)
		{		
		}
		#endregion

		/// <summary>
		/// Builds a new instance on every access, so callers never share or change one common empty
		/// revision.
		/// </summary>
		public static IRevision Empty => new Revision(string.Empty, DisconnectedRevisionNumber, string.Empty, new ScoringCommentsByCategory(), DateTime.MinValue);

	    #region Extra Props
		const int DisconnectedRevisionNumber = -1;

		public int Version { get; private set; }
		public string Owner { get; private set; }
		public DateTime DateCreated => _dateCreated;
		#endregion

		#region IRevision Implementation
		public IRevisionContent Content => _content;

		#endregion

		#region IComparable Implementation

		/// <summary>
		/// Each key is consulted only on a tie in the one before; versions 2 and 3 give -1 whatever
		/// the owners or dates are.
		/// </summary>
		public int CompareTo(IRevision other)
		{
			int result = Version.CompareTo(other.Version);
			if (result == 0)
			{
				result = Owner.CompareTo(other.Owner);
				if (result == 0)
				{
					result = DateCreated.CompareTo(other.DateCreated);
					if (result == 0)
					{
						result = _content.CompareTo(other.Content);
					}
				}
			}
			return result;
		}

		#endregion

		#region IDBSerializable Implementation
		DbSchema IDbSerializable.GetSchema()
		{
			// Starts from the content's schema and renames it, so one record holds both the
			// content columns and the revision columns.
			DbSchema schema = ((IDbSerializable)_content).GetSchema();
			schema.Name = "revision";
			schema.AddField("version", FieldType.Long, true);
			schema.AddField("owner", FieldType.Text, true);
			schema.AddField("date_created", FieldType.Long, true);
			return schema;
		}

		void IDbSerializable.WriteTo(Record record)
		{
			record["version"] = Version;
			record["owner"] = Owner;
			// The date is stored as ticks and rebuilt with new DateTime(ticks) in ReadFrom.
			record["date_created"] = _dateCreated.Ticks;
			((IDbSerializable)_content).WriteTo(record);
		}

		void IDbSerializable.ReadFrom(Record record)
		{
			var content = new RevisionContent();
			((IDbSerializable)content).ReadFrom(record);
			// The column is declared Long, but Convert.ToInt32 throws OverflowException for a
			// stored value outside the int range.
			var version = Convert.ToInt32(record["version"]);
			var owner = (string)record["owner"];
			var dateCreated = new DateTime(record.Long("date_created"));
            Initialize(content.Name, version, owner, content.Comments, dateCreated, content.Keys, content.IsDeleted);
		}
		#endregion
	}
}
