/*
 * Holds one stored revision of a scoring group: a version number, an owner and a creation time,
 * plus a RevisionContent carrying the name, comments, keys and deleted flag. All constructors and
 * ReadFrom set state through Initialize, which builds a fresh content object each time. For the
 * database, GetSchema and WriteTo put the revision's three fields on top of the content's own
 * schema and record. ReadFrom reads the content first and then replaces every field at once.
 * CompareTo orders by version, then owner, then creation time, then content.
 */
using System;
using System.Collections.Generic;

using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine.Groups
{
	public class Revision : IComparable<IRevision>, IDbSerializable, IRevision
	{
		DateTime dateCreated;
		RevisionContent content;
		int version;
		string owner;

		public Revision( string name, int version, string owner, IScoringCommentsByCategory comments, DateTime dateCreated, IEnumerable<ScoringKey> keys, bool deleted ) {
			Initialize( name, version, owner, comments, dateCreated, keys, deleted );
		}

		internal Revision( IRevision revision ) {
			Initialize( revision.Content.Name, revision.Version, revision.Owner, revision.Content.Comments, revision.DateCreated, revision.Content.Keys, revision.Content.IsDeleted );
		}

		internal Revision( string name, int version, string owner, IScoringCommentsByCategory comments, DateTime dateCreated )
			: this( name, version, owner, comments, dateCreated, null, false ) {
		}

		/// <summary>
		/// A name-only revision gets the same defaults as Empty: version -1, an empty owner, new
		/// comments and DateTime.MinValue.
		/// </summary>
		internal Revision( string name )
			: this( name, -1, string.Empty, new ScoringCommentsByCategory(), DateTime.MinValue ) {
		}

		public Revision()
			: this( string.Empty ) {
		}

		void Initialize( string name, int version, string owner, IScoringCommentsByCategory comments, DateTime dateCreated, IEnumerable<ScoringKey> keys, bool deleted ) {
			SetVersion( version );
			SetOwner( owner );
			this.dateCreated = dateCreated;
			this.content = new RevisionContent( name, comments, keys, deleted );
		}

		/// <summary>
		/// Builds a new instance on every read, so two reads are never the same reference.
		/// </summary>
		public static IRevision Empty {
			get {
				return new Revision( string.Empty, -1, string.Empty, new ScoringCommentsByCategory(), DateTime.MinValue );
			}
		}

		public int Version {
			get { return version; }
		}

		void SetVersion( int version ) {
			this.version = version;
		}

		public string Owner {
			get { return owner; }
		}

		void SetOwner( string owner ) {
			this.owner = owner;
		}

		public DateTime DateCreated {
			get { return dateCreated; }
		}

		public IRevisionContent Content {
			get { return content; }
		}

		/// <summary>
		/// Each key is checked only when all earlier ones tie; for example, versions 2 and 3 give a
		/// negative result whatever the owners are.
		/// </summary>
		public int CompareTo( IRevision other ) {
			int result = Version.CompareTo( other.Version );
			if ( result == 0 ) {
				result = Owner.CompareTo( other.Owner );
				if ( result == 0 ) {
					result = DateCreated.CompareTo( other.DateCreated );
					if ( result == 0 ) {
						result = content.CompareTo( other.Content );
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Starts from the content's schema, renames it, and adds the three fields that WriteTo
		/// writes and ReadFrom reads.
		/// </summary>
		DbSchema IDbSerializable.GetSchema() {
			var schema = ( (IDbSerializable) content ).GetSchema();
			schema.Name = StringDecoder.GetString( -1980579037 );
			schema.AddField( StringDecoder.GetString( -1980579022 ), FieldType.Integer, true );
			schema.AddField( StringDecoder.GetString( -1980579072 ), FieldType.String, true );
			schema.AddField( StringDecoder.GetString( -1980579052 ), FieldType.Long, true );
			return schema;
		}

		void IDbSerializable.WriteTo( Record record ) {
			record[ StringDecoder.GetString( -1980579022 ) ] = Version;
			record[ StringDecoder.GetString( -1980579072 ) ] = Owner;
			// The date is stored as ticks, a long; ReadFrom rebuilds it with new DateTime(ticks),
			// so its Kind comes back as Unspecified.
			record[ StringDecoder.GetString( -1980579052 ) ] = dateCreated.Ticks;
			( (IDbSerializable) content ).WriteTo( record );
		}

		void IDbSerializable.ReadFrom( Record record ) {
			var readContent = new RevisionContent();
			( (IDbSerializable) readContent ).ReadFrom( record );
			// Convert.ToInt32 also accepts the stored value as another numeric type, such as a
			// long.
			int readVersion = Convert.ToInt32( record[ StringDecoder.GetString( -1980579022 ) ] );
			string readOwner = (string) record[ StringDecoder.GetString( -1980579072 ) ];
			var readDateCreated = new DateTime( record.Long( StringDecoder.GetString( -1980579052 ) ) );
			// All values are read before Initialize runs, so the existing state is replaced in a
			// single step.
			Initialize( readContent.Name, readVersion, readOwner, readContent.Comments, readDateCreated, readContent.Keys, readContent.IsDeleted );
		}
	}
}
