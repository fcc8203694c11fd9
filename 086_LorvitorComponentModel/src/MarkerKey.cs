/*
 * Combines a marker type and a signal location into a key that can be compared, matched as a
 * filter expression and used in hashing. Null or empty parts are replaced by their Empty values.
 */
using System;

namespace Lorvitor.ComponentModel
{
	using System.CodeDom;

	public class MarkerKey : Expression, IComparable<MarkerKey>
	{
		private readonly MarkerType _type;
		private SignalType _location;

		/// <summary>
		/// Copies the type and location only; unlike Clone, the inversion flag is not carried over.
		/// </summary>
		public MarkerKey(MarkerKey src) : this(src._type, src._location)
		{
		}

		public MarkerKey(MarkerType type) : this(type, SignalType.Empty)
		{
		}

		public MarkerKey(MarkerType type, SignalType location)
		{
			if (type == null)
				type = MarkerType.Empty;
			if (SignalType.IsNullOrEmpty(location))
				location = SignalType.Empty;
			_type = type;
			_location = location;
		}

		public MarkerType Type
		{
			get { return _type; }
		}

		public SignalType Location
		{
			get { return _location; }
			set { _location = value; }
		}

		public int CompareTo(MarkerKey other)
		{
			var cmp = Type.CompareTo(other.Type);
			// Location breaks ties only after the types compare equal, using CompareBaseTo.
			if (cmp == 0)
				cmp = Location.CompareBaseTo(other.Location);
			return cmp;
		}

		public override bool MatchesAlways
		{
			// True when both type and location compare equal to the empty key.
			get { return CompareTo(Empty) == 0; }
		}

		public bool IsMatch(MarkerKey other)
		{
			return CompareTo(other) == 0;
		}

		public override bool Matches(Marker marker)
		{
			return Matches(marker.Key);
		}

		public override bool Matches(MarkerKey key)
		{
			var result = key.CompareTo(this) == 0;
			// Inversion flips the result, so an inverted key matches every key that does not
			// compare equal.
			return IsInverted ? !result : result;
		}

		public override bool Matches(SignalType signalType)
		{
			return IsInverted ? !Location.Matches(signalType) : Location.Matches(signalType);
		}

		public override bool Matches(TypeName typeName)
		{
			var result = Type.Name.Matches(typeName);
			return IsInverted ? !result : result;
		}

		public override bool Matches(MarkerType type)
		{
			return IsInverted ? !Type.Matches(type) : Type.Matches(type);
		}

		public override Expression Clone()
		{
			return new MarkerKey(_type, _location) { IsInverted = IsInverted };
		}

		public static MarkerKey Empty
		{
			// Returns a new instance on each read, so a caller may change its Location without
			// affecting other callers.
			get { return new MarkerKey(MarkerType.Empty, SignalType.Empty); }
		}

		public override bool Equals(object obj)
		{
			var other = obj as MarkerKey;
			if (other == null)
				return false;

			return Equals(other);
		}

		protected bool Equals(MarkerKey other)
		{
			// Unlike CompareTo, equality uses IsMatch for the location and also requires the same
			// inversion flag.
			return Type.IsTheSameTypeAs(other.Type) && Location.IsMatch(other.Location) && IsInverted == other.IsInverted;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Location is settable and feeds this hash, so changing it while the key sits in a
				// hashed collection leaves the entry under its old hash.
				return ((_type != null ? _type.GetHashCode() : 0)*397) ^ (_location != null ? _location.GetHashCode() : 0);
			}
		}

		public override string ToString()
		{
			string result = string.Format("{0} [{1}]", Type, Location);
			return AsExpressionString(result);
		}
	}
}
