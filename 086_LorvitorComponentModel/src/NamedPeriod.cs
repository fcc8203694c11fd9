/*
 * Represents a name with an optional value, written as name or name(value). The string form is
 * built once in the constructor and drives ordinal comparison, equality and hashing, so two
 * instances are equal exactly when their strings match.
 */
using System;
using System.Text.RegularExpressions;

namespace Lorvitor.ComponentModel
{
    public class NamedPeriod : IComparable<NamedPeriod>
    {
        private readonly string _definition;

        public NamedPeriod(string name, string value = null)
        {
            Name = name;
            Value = value;
            // An empty value counts as no value, so ("a", "") equals ("a").
            _definition = string.IsNullOrEmpty(Value) ? Name
                                                      : $"{Name}({Value})";
        }

        public string Name { get; private set; }
        public string Value { get; private set; }

        public int CompareTo(NamedPeriod other)
        {
            return string.Compare(_definition, other._definition, StringComparison.Ordinal);
        }

        public static NamedPeriod FromString(string definition)
        {
            // The lazy name stops before a trailing parenthesised group: "week(2)" gives name week
            // and value 2, while "a(b)c" becomes a name only. Only an empty definition fails the
            // match and throws.
            var match = Regex.Match(definition, @"(?<name>.+?)(\((?<value>[^\)]+)\))?$");
            if (!match.Success)
            {
                throw new ArgumentException($"Cannot parse NamedPeriod from definition: {definition}");
            }

            var name = match.Groups["name"].Value;
            if (!match.Groups["value"].Success)
            {
                return new NamedPeriod(name);
            }
            else
            {
                return new NamedPeriod(name, match.Groups["value"].Value);
            }
        }

        public override string ToString()
        {
            return _definition;
        }

        public override int GetHashCode()
        {
            return _definition.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as NamedPeriod;
            if (other == null)
            {
                return false;
            }

            return CompareTo(other) == 0;
        }
    }
}
