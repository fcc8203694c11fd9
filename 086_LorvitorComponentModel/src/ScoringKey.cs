using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Identifies a scoring session for a specific user. <see cref="ScoringKey"/> employs value-based
	/// comparison and equality b default.
    /// 
    /// A Key consists of an owner, name and date of creation. Effectively this means that the combination
    /// of these values can be used to uniquely identify data.
	/// </summary>
	[Serializable]
	public class ScoringKey : IDbSerializable, IComparable<ScoringKey>
    {
        public static ScoringKey Empty
        {
            get
            {
                // Uses Undefined and MinValue, unlike the parameterless constructor, which gives
                // Manual and the current time.
                return new ScoringKey(string.Empty, string.Empty, ScoringType.Undefined, DateTime.MinValue);
            }
        }

        #region Constructors

        /// <summary>
        /// Constructs an empty instance. Although empty, the date is set to DateTime.Now.
        /// </summary>
        public ScoringKey() : this(string.Empty, string.Empty, ScoringType.Manual, DateTime.Now) { }

		/// <summary>
		/// Constructs an instance using specified owner and name. The type is set to Manual and
		/// date is set to DateTime.Now.
		/// </summary>
		/// <param name="owner">A non-null non-empty string identifying the owner.</param>
		/// <param name="name">A non-null non-empty string identifying the name. Null and empty string is accepted.</param>
		public ScoringKey(string owner, string name) : this (owner, name, ScoringType.Manual, DateTime.Now) { }

		/// <summary>
		/// Constructs an instance using specified owner, name and group. The date is set to DateTime.Now.
		/// </summary>
		/// <param name="owner">A non-null non-empty string identifying the owner.</param>
		/// <param name="name">A non-null non-empty string identifying the name. Null and empty string is accepted.</param>
		/// <param name="group">The scoring group. Determines the sort order when used with same dates.</param>
		public ScoringKey(string owner, string name, ScoringType group) : this(owner, name, group, DateTime.Now) { }

		/// <summary>
		/// Constructs an instance using specified owner, name and group. The date is set by parsing in the dateCreated.
		/// </summary>
		/// <param name="owner">A non-null non-empty string identifying the owner.</param>
		/// <param name="name">A non-null non-empty string identifying the name. Null and empty string is accepted.</param>
		/// <param name="dateCreated">A specific date</param>
		public ScoringKey(string owner, string name, DateTime dateCreated) : this(owner, name, ScoringType.Manual, dateCreated) { }

		/// <summary>
		/// Constructs an instance using specified owner, name, group and date.
		/// </summary>
		/// <param name="owner">A non-null non-empty string identifying the owner.</param>
		/// <param name="name">A non-null non-empty string identifying the name. Null and empty string is accepted.</param>
		/// <param name="type">The scoring type. Determines the sort order when used with same dates.</param>
		/// <param name="dateCreated">A specific date</param>
		public ScoringKey(string owner, string name, ScoringType type, DateTime dateCreated)
		{
			IsTimezoneDependant = false;
			Initialize(owner, name, type, dateCreated, false);
		}

        public ScoringKey(string owner, string name, ScoringType type, DateTime dateCreated, bool isTimezoneDependant)
        {
            // The assignment is overwritten by Initialize, which stores the parameter.
            IsTimezoneDependant = false;
            Initialize(owner, name, type, dateCreated, isTimezoneDependant);
        }
		/// <summary>
		/// Initializes the value type during construction. This method is to be set up
		/// in constructor only.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <param name="name">The name.</param>
		/// <param name="type">The scoring type.</param>
		/// <param name="dateCreated">The date created.</param>
		/// <param name="isTimezoneDependant">Is the DateCreated field dependant on timezone information</param>
		/// <exception cref="System.ArgumentNullException">
		/// If the owner or name is null.
		/// </exception>
		private void Initialize(string owner, string name, ScoringType type, DateTime dateCreated, bool isTimezoneDependant)
		{
			// Empty strings are accepted; only null is rejected, since CompareTo and GetHashCode
			// dereference both values.
			if (owner == null) throw new ArgumentNullException("owner");
			if (name == null) throw new ArgumentNullException("name");

			this.Type = type;
			this.Owner = owner;
			this.Name = name;
			this.DateCreated = dateCreated;
            this.IsTimezoneDependant = isTimezoneDependant;
		}
		#endregion

		#region Value-based comparison

		public override bool Equals(object obj)
		{
			ScoringKey key = obj as ScoringKey;
			if (key == null)
				return false;

			// Equality follows CompareTo, which ignores IsTimezoneDependant, while GetHashCode
			// uses the same four fields, keeping the two consistent.
			return this.CompareTo(key) == 0;
		}

		public override int GetHashCode()
		{
			// Name has a public setter; changing it while the key is in a dictionary breaks
			// lookups, for example in ScoringLoadResults.
			return this.Owner.GetHashCode() ^
				this.Name.GetHashCode() ^
				this.DateCreated.GetHashCode() ^
				this.Type.GetHashCode();
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the owner of this scoring.
		/// </summary>
		/// <value>The owner.</value>
		public string Owner { get; private set; }

		/// <summary>
		/// Gets or sets the name of this instance.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }

		/// <summary>
		/// Gets the scoring type.
		/// </summary>
		/// <value>The scoring type.</value>
		public ScoringType Type { get; private set; }

		/// <summary>
		/// Gets the date of this instance.
		/// </summary>
		/// <value>The date.</value>
		public DateTime DateCreated { get; private set; }

        /// <summary>
        /// Gets or sets whether the DateCreated field is dependant on timezone information
        /// </summary>
        public bool IsTimezoneDependant { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Compares two ScoringKeys objects based on DateCreated, Type, Owner and Name
        /// </summary>
        /// <param name="other">The key to compare this key with</param>
        /// <returns>The result of the comparison as an integer</returns>
        public int CompareTo(ScoringKey other)
        {
            // Order is date first, then type enum value, then owner, then name. The strings use
            // culture-sensitive CompareTo, and a null other throws.
            int result = DateCreated.CompareTo(other.DateCreated);

            if (result == 0)
            {
                result = Type.CompareTo(other.Type);

                if (result == 0)
                {
                    result = Owner.CompareTo(other.Owner);

                    if (result == 0)
                    {
                        result = Name.CompareTo(other.Name);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Creates and returns a deep copy of the current ScoringKey
        /// </summary>
        /// <returns>A deep copy of the current ScoringKey</returns>
        public object Clone()
        {
            // Keeps IsTimezoneDependant, which ReadFrom does not restore.
            return new ScoringKey(this.Owner, this.Name, this.Type, this.DateCreated, this.IsTimezoneDependant);
        }
        #endregion

        #region IDbSerializable Members

        /// <summary>
        /// Gets the schema for this instance.
        /// </summary>
        /// <returns>A DbSchema instance.</returns>
        DbSchema IDbSerializable.GetSchema()
		{
			DbSchema schema = new DbSchema("scoring", "key");
			// Stores the date as ticks, so DateTimeKind is lost and the date reads back as
			// Unspecified.
			schema.AddField("date_created", FieldType.Ticks, true, true);
			schema.AddField("name", FieldType.Text, true);
			schema.AddField("owner", FieldType.Text, true);
			// Type is stored as the enum name, and ReadFrom parses it ignoring case; renaming an
			// enum member breaks stored records.
			schema.AddField("type", FieldType.Text, true);
			return schema;
		}

		/// <summary>
		/// Writes the contents of this instance to the specified record.
		/// </summary>
		/// <param name="record">The record.</param>
		void IDbSerializable.WriteTo(Record record)
		{
			record["date_created"] = this.DateCreated.Ticks;
			record["name"] = this.Name;
			record["owner"] = this.Owner;
			record["type"] = this.Type.ToString();
		}

		/// <summary>
		/// Reads this instance from the specified record.
		/// </summary>
		/// <param name="record">The record.</param>
		void IDbSerializable.ReadFrom(Record record)
		{
			string name = (string)record["name"];
			string owner = (string)record["owner"];
			ScoringType type = (ScoringType)Enum.Parse(typeof(ScoringType), (string)record["type"], true);
			DateTime date = new DateTime(record.Long("date_created"));

			// IsTimezoneDependant is always reset to false on read because it is not stored.
			Initialize(owner, name, type, date, false);
		}

		#endregion

	}
}
