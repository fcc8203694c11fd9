/*
 * Represents a marker type name that filters markers by name and can be read from or written to a
 * bracketed filter definition such as "[MarkerGroup==Apnea]". FromFilterDef and MatchesFilterDef
 * share one regex, and AsFilterDefinition writes text in the same shape. Matching against keys and
 * marker types reduces to matching their names, with inversion flipping the result.
 */
namespace BraneRix.ComponentModel
{
    using System;
    using System.Text.RegularExpressions;

    public class TypeName : StringExpression, IFilterDef
    {
        public const string FilterKey = "MarkerGroup";

        public TypeName(string name) : base(name) {}

        /// <summary>
        /// Returns null when no bracketed clause is found or its key is not MarkerGroup. The
        /// operator is parsed but not used, so "[MarkerGroup!=Apnea]" also yields a name of Apnea.
        /// </summary>
        public static TypeName FromFilterDef(string def)
        {
            Match matched = Match(def);
            if (!matched.Success)
            {
                return null;
            }
            string group = matched.Groups["key"].Value;
            
            return group != "MarkerGroup"
                ? null
                : new TypeName(matched.Groups["value"].Value);
        }

        public static bool MatchesFilterDef(string def)
        {
            Match match = Match(def);
            return match.Success && match.Groups["key"].Value == "MarkerGroup";
        }

        private static Match Match(string definition)
        {
            // The pattern is unanchored, so the first bracketed clause anywhere in the text
            // counts. Key and value allow ASCII letters only, and the three-character operators
            // are listed before their shorter prefixes so they are tried first.
            return Regex.Match(definition, @"\[(?<key>[A-Za-z]+)(?<operator>\=\=\=|\!==|\!=|\=\=|\=)(?<value>[A-Za-z]+)\]");
        }

        public static bool operator ==(TypeName first, TypeName second)
        {
            if (ReferenceEquals(first, null))
            {
                return ReferenceEquals(second, null);
            }
            return first.Equals(second);
        }

        public static bool operator !=(TypeName first, TypeName second)
        {
            return !(first == second);
        }

        public static TypeName Empty
        {
            get { return new TypeName(string.Empty); }
        }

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
            // Inversion negates the value comparison, so an inverted Apnea accepts every name
            // other than Apnea.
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

        public string AsFilterDefinition()
        {
            // The output parses back through FromFilterDef only while Value consists of ASCII
            // letters, since the regex rejects anything else, including an empty value.
            return string.Format("[{0}=={1}]", FilterKey, Value);
        }
    }
}
