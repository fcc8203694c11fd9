namespace BraneRix.ComponentModel
{
	/// <summary>
	/// a generative indexer which can be used to
	/// rapidly lookup markers in a record.
	/// </summary>
	public class MarkerKey : Expression, System.IComparable<MarkerKey>
	{
		private MarkerType type;
		private SignalType location;
		private Alias alias;

		public MarkerKey(MarkerKey src)
			: this(src.type, src.location, src.alias)
		{
		}

		public MarkerKey(MarkerType type)
			: this(type, SignalType.Empty)
		{
		}

		public MarkerKey(MarkerType type, SignalType location)
			: this(type, location, null)
		{
		}

		public MarkerKey(MarkerType type, SignalType location, Alias alias)
		{
			if (type == null)
				type = MarkerType.Empty;

			// Null or empty locations normalise to SignalType.Empty, so the location is never null
			// afterward.
			if (SignalType.IsNullOrEmpty(location))
				location = SignalType.Empty;

			this.type = type;
			this.location = location;
			this.alias = alias;
		}

		/// <summary>
		/// the type of a marker key can come out of a generic marker type, or from
		/// the alias if it has been used. Alias overrides anything else.
		/// </summary>
		public MarkerType Type
		{ get { return this.alias != null ? this.alias.MarkerType : this.type; } }

		/// <summary>
		/// the location for a marker key comes from the provided location, and it can
		/// also be overridden by an alias if one exists. Alias overrides anything.
		/// </summary>
		public SignalType Location
		{
			get
			{
				// An alias location is used only when it is non-empty; otherwise the key falls
				// back to the stored location.
				return this.alias != null && !string.IsNullOrEmpty(this.alias.Location)
					? SignalType.Parse(this.alias.Location)
					: this.location;
			}

			set
			{ this.location = value; }
		}

		public Alias MarkerAlias
		{
			get { return this.alias; }
			set { this.alias = value; }
		}

		#region INTERFACE IComparable<MarkerKey>

		public int CompareTo(MarkerKey other)
		{
			var result = this.Type.CompareTo(other.Type);

			if (result == 0)
				result = this.Location.CompareBaseTo(other.Location);
			return result;
		}

		public override bool MatchesAlways
		{
			// A new empty key is built on every call.
			get { return this.CompareTo(MarkerKey.Empty) == 0; }
		}

		public bool IsMatch(MarkerKey other)
		{
			return this.CompareTo(other) == 0;
		}

		public override bool Matches(Marker marker)
		{
			return this.Matches(marker.Key);
		}

		public override bool Matches(MarkerKey key)
		{
			bool result = key.CompareTo(this) == 0;
			// IsInverted flips each Matches result, but CompareTo and IsMatch ignore it.
			return IsInverted ? !result : result;
		}

		public override bool Matches(SignalType signalType)
		{
			bool match = Location.Matches(signalType);
			return IsInverted ? !match : match;
		}

		public override bool Matches(TypeName typeName)
		{
			bool match = this.Type.Name.Matches(typeName);
			return IsInverted ? !match : match;
		}

		public override bool Matches(MarkerType type)
		{
			bool match = this.Type.Matches(type);
			return IsInverted ? !match : match;
		}

		public override Expression Clone()
		{
			// The clone uses the raw type and location fields, so the alias overrides still apply
			// in the clone through the copied alias.
			var clone = new MarkerKey(type, location, alias);
			clone.IsInverted = this.IsInverted;
			return clone;
		}

		#endregion INTERFACE IComparable<MarkerKey>

		public static MarkerKey Empty
		{
			get { return new MarkerKey(MarkerType.Empty, SignalType.Empty); }
		}

		public override bool Equals(object obj)
		{
			var otherKey = obj as MarkerKey;
			if (otherKey == null)
				return false;

			// note that this does a "best match" comparison where equality is
			// possible when types and locations match on the smaller of the two
			// locations

			var result = this.Type.IsTheSameTypeAs(otherKey.Type) && this.Location.IsMatch(otherKey.Location);
			// Two keys with the same type and location are unequal if only one of them is
			// inverted.
			return result && this.IsInverted == otherKey.IsInverted;
		}

		public override string ToString()
		{
			const string format = @"{0}({1})";
			var formatted = string.Format(format, this.Type, this.Location);
			return this.AsExpressionString(formatted);
		}
	}
}
