/*
 * Represents a marker type as a lowercase, interned name plus an optional classification, parsed
 * from a dash-separated string and usable as a filter expression. Parse and the filter-definition
 * helpers build instances. CompareTo, Equals and IsTheSameTypeAs compare name and classification,
 * and the Matches overloads apply these comparisons together with the inherited inversion flag. An
 * empty name makes the type match everything.
 */
using System;
using System.CodeDom;
using System.Text;
using System.Text.RegularExpressions;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
	public class MarkerType : Expression, IComparable<MarkerType>, IFilterDef
	{
		public delegate string TypeLabelDelegate(MarkerType type);
		public const string FilterKey = "MarkerType";
		public const string VideoStreamStatus = "VideoStreamStatus", ServerDown = "ServerDown";
		/// <summary>
		/// Matches text such as MarkerType:apnea-central, capturing the part before the colon as
		/// type and the rest as value.
		/// </summary>
		const string FilterDefPattern = @"(?<type>\w+):(?<value>.+)";
		private readonly string _name = string.Empty;
		private readonly string _classification = string.Empty;

		private MarkerType()
		{}

		public MarkerType(MarkerType src)
		{
			_name = src._name;
			_classification = src._classification;
		}

		public static MarkerType FromFilterDef(string def)
		{
			var match = FilterDefMatch(def);
			if (!match.Success)
				return null;
			// Definitions for any other filter key yield null, as does text without a colon.
			if (match.Groups["type"].Value != FilterKey)
				return null;
			return Parse(match.Groups["value"].Value);
		}

		public static bool MatchesFilterDef(string def)
		{
			var match = FilterDefMatch(def);
			return match.Success && (match.Groups["type"].Value == FilterKey);
		}

		private static Match FilterDefMatch(string def)
		{
			return Regex.Match(def, FilterDefPattern);
		}

		private MarkerType(string representation)
		{
			// The first dash-separated part becomes the name, and the rest is rejoined with dashes
			// as the classification; Apnea-Central-Long gives name apnea and classification
			// central-long. A null string throws.
			var parts = Regex.Split(representation.Trim(), "-");
			if (parts.Length == 0)
				return;

			_name = string.Intern(parts[0].ToLower());

			var stringBuilder = new StringBuilder();
			for(var i = 1; i < parts.Length; ++i)
			{
				if (!string.IsNullOrEmpty(stringBuilder.ToString()))
				{
					stringBuilder.AppendFormat("{0}{1}", "-", parts[i]);
				}
				else
				{
					stringBuilder.Append(parts[i]);
				}
			}

			_classification = string.Intern(stringBuilder.ToString().ToLower());
		}

		public MarkerType(string name, string classification)
		{
			_name = string.Intern(name.ToLower());
			_classification = string.Intern(classification.ToLower());
		}

		public bool IsEmpty => _name.Length == 0;

		public TypeName Name => new TypeName(_name);

		public TypeClassification Classification => new TypeClassification(_classification);

		public static MarkerType Empty => new MarkerType();

		public override bool MatchesAlways => IsEmpty;

		public override string ToString()
		{
			var result = _classification.IsNullOrWhiteSpace() ? _name : _name + "-" + _classification;
			return AsExpressionString(result);
		}

		public override bool Equals(object obj)
		{
			var other = obj as MarkerType;
			if (other == null)
				return false;

			return IsTheSameTypeAs(other) && IsInverted == other.IsInverted;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Inversion is left out of the hash; names are already lowercased, so case does
				// not change it.
				return (_name.GetHashCode() ^ _classification.GetHashCode());				
			}
		}

		public static MarkerType Parse(string type)
		{
			return new MarkerType(type);
		}

		public static MarkerType Parse(string name, string classification)
		{
			return new MarkerType(name, classification);
		}

		public string AsFilterDefinition()
		{
			return FilterKey + ":" + this;
		}

		public int CompareTo(MarkerType other)
		{
			if (other == null)
				throw new ArgumentNullException("other");
			// The name is compared ordinally, and the classification only on a tie.
			var compareValue = String.CompareOrdinal(_name, other._name);
			if (compareValue == 0)
				compareValue = String.Compare(_classification, (string)other.Classification);
			return compareValue;
		}

		public bool IsTheSameTypeAs(MarkerType other)
		{
			// Plain string equality suffices because both parts are lowercased at construction.
			return (_name == other._name) && (_classification == other._classification);
		}

		public override bool Matches(Marker marker)
		{
			return Matches(marker.Key);
		}

		public override bool Matches(MarkerKey key)
		{
			return Matches(key.Type);
		}

		public override bool Matches(SignalType signalType)
		{
			// A marker type puts no condition on signals, so every signal type matches.
			return true;
		}

		public override bool Matches(TypeName typeName)
		{
			// An inverted type accepts every type name; otherwise the names must match.
			return IsInverted || Name.Matches(typeName);
		}

		public override bool Matches(MarkerType type)
		{
			if (MatchesAlways)
				return true;
			// Compares name and classification; inversion turns this into a not-equal test.
			return IsInverted ? !IsTheSameTypeAs(type) : IsTheSameTypeAs(type);
		}

		public override Expression Clone()
		{
			return new MarkerType(this) {IsInverted = IsInverted};
		}

		internal override Expression AsGroup()
		{
			// Groups by name alone, dropping the classification.
			return new TypeName(_name);
		}
	}
}
