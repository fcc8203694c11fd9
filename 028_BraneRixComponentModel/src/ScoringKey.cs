/*
 * Identifies a scoring by owner, name, type and creation time, orders keys by those four fields,
 * and maps them to a database record. Equality means CompareTo returns 0, and the hash combines
 * the same four fields, so IsTimezoneDependant plays no part in equality, hashing or storage.
 */
using System;

namespace BraneRix.ComponentModel
{
	[Serializable]
	public class ScoringKey : IComparable<ScoringKey>, IDbSerializable
	{
		private string _owner;

		private ScoringType _type;

		private DateTime _dateCreated;

		public static ScoringKey Empty
		{
			get
			{
				return new ScoringKey(string.Empty, string.Empty, ScoringType.Undefined, DateTime.MinValue);
			}
		}

		public string Owner
		{
			get
			{
				return this._owner;
			}
		}

		public string Name
		{
			get;
			set;
		}

		public ScoringType Type
		{
			get
			{
				return this._type;
			}
		}

		public DateTime DateCreated
		{
			get
			{
				return this._dateCreated;
			}
		}

		public bool IsTimezoneDependant
		{
			get;
			set;
		}

		/// <summary>
		/// Keys built without a date take DateTime.Now, so two keys made at different instants with
		/// the same owner and name are unequal.
		/// </summary>
		public ScoringKey() : this(string.Empty, string.Empty, ScoringType.Manual, DateTime.Now)
		{
		}

		public ScoringKey(string owner, string name) : this(owner, name, ScoringType.Manual, DateTime.Now)
		{
		}

		public ScoringKey(string owner, string name, ScoringType group) : this(owner, name, group, DateTime.Now)
		{
		}

		public ScoringKey(string owner, string name, DateTime dateCreated) : this(owner, name, ScoringType.Manual, dateCreated)
		{
		}

		public ScoringKey(string owner, string name, ScoringType type, DateTime dateCreated)
		{
			this.IsTimezoneDependant = false;
			this._initialize(owner, name, type, dateCreated, false);
		}

		/// <summary>
		/// The flag set here is overwritten by _initialize, which takes it from the argument.
		/// </summary>
		public ScoringKey(string owner, string name, ScoringType type, DateTime dateCreated, bool isTimezoneDependant)
		{
			this.IsTimezoneDependant = false;
			this._initialize(owner, name, type, dateCreated, isTimezoneDependant);
		}

		/// <summary>
		/// Rejects a null owner or name, so both are non-null after construction; empty strings are
		/// allowed.
		/// </summary>
		private void _initialize(string owner, string name, ScoringType type, DateTime dateCreated, bool isTimezoneDependant)
		{
			if (owner == null)
			{
				throw new ArgumentNullException("owner");
			}
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			this._type = type;
			this._owner = owner;
			this.Name = name;
			this._dateCreated = dateCreated;
			this.IsTimezoneDependant = isTimezoneDependant;
		}

		public override bool Equals(object obj)
		{
			bool result;
			if (!(obj is ScoringKey))
			{
				result = false;
			}
			else
			{
				ScoringKey other = (ScoringKey)obj;
				result = (this.CompareTo(other) == 0);
			}
			return result;
		}

		public override int GetHashCode()
		{
			return this.Owner.GetHashCode() ^ this.Name.GetHashCode() ^ this.DateCreated.GetHashCode() ^ this.Type.GetHashCode();
		}

		public int CompareTo(ScoringKey other)
		{
			// Keys are ordered by DateCreated first, then by Type, Owner and Name, each compared
			// only to break a tie in the one before it; the string comparisons are
			// culture-sensitive.
			int comparison = this.DateCreated.CompareTo(other.DateCreated);
			if (comparison == 0)
			{
				comparison = this.Type.CompareTo(other.Type);
				if (comparison == 0)
				{
					comparison = this.Owner.CompareTo(other.Owner);
					if (comparison == 0)
					{
						comparison = this.Name.CompareTo(other.Name);
					}
				}
			}
			return comparison;
		}

		public object Clone()
		{
			// Copies all five values, including the timezone flag.
			return new ScoringKey(this.Owner, this.Name, this.Type, this.DateCreated, this.IsTimezoneDependant);
		}

		DbSchema IDbSerializable.GetSchema()
		{
			// Declares four required fields; DateCreated is stored as ticks and Type as text.
			DbSchema dbSchema = new DbSchema("a0a3b8d6-740a-439f-aaa7-a80d2ae929ba", "6b16d4b3-9dd2-4ad7-8e8b-f709c66d419e");
			dbSchema.AddField("DateCreated", FieldType.Ticks, true);
			dbSchema.AddField("Name", FieldType.Text, true);
			dbSchema.AddField("Owner", FieldType.Text, true);
			dbSchema.AddField("Type", FieldType.Text, true);
			return dbSchema;
		}

		void IDbSerializable.WriteTo(Record record)
		{
			record["DateCreated"] = this.DateCreated.Ticks;
			record["Name"] = this.Name;
			record["Owner"] = this.Owner;
			record["Type"] = this.Type.ToString();
		}

		void IDbSerializable.ReadFrom(Record record)
		{
			string name = (string)record["Name"];
			string owner = (string)record["Owner"];
			// Type is parsed case-insensitively from its stored name, and an unknown name makes
			// Enum.Parse throw.
			ScoringType type = (ScoringType)Enum.Parse(typeof(ScoringType), (string)record["Type"], true);
			DateTime dateCreated = new DateTime(record.Long("DateCreated"));
			// The timezone flag is not stored in the record, so it is reset to false on read.
			this._initialize(owner, name, type, dateCreated, false);
		}
	}
}
