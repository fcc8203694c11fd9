/*
 * Filters by marker-group name, and converts to and from filter definition strings of the form
 * key:value whose key must be MarkerGroup. Marker keys and marker types are tested through their
 * names, the name test negates the value comparison when inverted, and signal types always pass.
 * Equality uses the inherited value comparison plus the inversion flag.
 */
using System.Text.RegularExpressions;

namespace Lorvitor.ComponentModel
{
    public class TypeName : StringExpression, IFilterDef
    {
        /// <summary>
        /// Unanchored, so Regex.Match finds the first key:value pair anywhere in the input; \w+
        /// stops at the first colon, so "MarkerGroup:a:b" yields the value "a:b", and .+ needs at
        /// least one value character.
        /// </summary>
        private const string FilterDefPattern = @"(?<type>\w+):(?<value>.+)";
        public const string FilterKey = "MarkerGroup";

        public TypeName(string name) : base(name)
        {
        }

        public static TypeName FromFilterDef(string def)
        {
            var match = FilterDefMatch(def);
            // "MarkerGroup:Sensors" gives a TypeName with the value "Sensors"; "Other:Sensors" or
            // a string without a colon gives null.
            return match.Success && match.Groups["type"].Value == FilterKey
                ? new TypeName(match.Groups["value"].Value)
                : null;
        }

        public static bool MatchesFilterDef(string def)
        {
            var match = FilterDefMatch(def);
            return match.Success && match.Groups["type"].Value == FilterKey;
        }

        private static Match FilterDefMatch(string def)
        {
            return Regex.Match(def, FilterDefPattern);
        }

        public static bool operator ==(TypeName first, TypeName second)
        {
            if (ReferenceEquals(first, second))
            {
                return true;
            }

            if (first is null)
            {
                return false;
            }

            if (second is null)
            {
                return false;
            }

            return first.Equals(second);
        }

        public static bool operator !=(TypeName first, TypeName second)
        {
            return !(first == second);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is null)
            {
                return false;
            }

            return obj is TypeName item && ValueEquals(item) && IsInverted == item.IsInverted;
        }

        public override int GetHashCode()
        {
            return Value.ToLower().GetHashCode();
        }

        public static TypeName Empty => new TypeName(string.Empty);

        public override bool Matches(MarkerKey key)
        {
            return Matches(key.Type.Name);
        }

        public override bool Matches(SignalType signalType)
        {
            return true;
        }

        public override bool Matches(TypeName typeName)
        {
            // Inversion negates the value comparison, so an inverted name matches every name
            // except its own value.
            return IsInverted ? !ValueEquals(typeName) : ValueEquals(typeName);
        }

        public override bool Matches(MarkerType type)
        {
            return Matches(type.Name);
        }

        public override Expression Clone()
        {
            return new TypeName(Value);
        }

        /// <summary>
        /// Output such as "MarkerGroup:Sensors" parses back through FromFilterDef to the same value
        /// when the value is non-empty and single-line, which the pattern's .+ requires.
        /// </summary>
        public string AsFilterDefinition()
        {
            return $"{FilterKey}:{Value}";
        }
    }
}
