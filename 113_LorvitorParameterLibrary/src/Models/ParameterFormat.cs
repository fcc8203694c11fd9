using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Lorvitor.ParameterLibrary.Models
{
    /// <summary>
    /// Argument placeholders in descriptions.
    /// </summary>
    public static class ParameterFormat
    {
        /// <summary>
        /// Matches "$[type:id:value]" or "$[type:value]", with the id optional. The type and id
        /// cannot contain ':', and the value cannot contain '['.
        /// </summary>
        public const string ArgumentFormat = @"\$\[(?<type>[^\:]+)(\:(?<id>[^\:]+))?\:(?<value>[^\[]+)\]";

        public static class Type
        {
            public const string MarkerTypes = "MT";
            public const string Seconds = "Sec";
            public const string Period = "Per";
            public const string Signal = "Sig";
            public const string PositiveValue = "PVal";
            public const string Value = "Val";
            public const string PositiveInteger = "PInt";
        }
    
        /// <summary>
        /// Turns placeholders into readable "&lt;value&gt;" text: "$[Per:p1:period]" becomes
        /// "&lt;period&gt;". Only the three-part form matches, so "$[Per:period]" is left as
        /// written.
        /// </summary>
        public static string ToTextBasedString(string input)
        {
            return Regex.Replace(input, @"\$\[\w+\:[^\:]+\:(?<para>[^\]]+)\]", 
                match => string.Format("<{0}>", match.Groups["para"].Value));
        }
   
        /// <summary>
        /// Prefixes every placeholder id with the model uid so that ids from different methods in
        /// one description do not collide. "$[Sig:s1:signal]" with uid U becomes
        /// "$[Sig:U+s1:signal]".
        /// </summary>
        internal static string RegisterArgument(string baseDescription, string uid)
        {
            var result = new StringBuilder();
            var lastIndex = 0;
            var matches = Regex.Matches(baseDescription, ArgumentFormat);

            foreach (Match match in matches)
            {
                var sub = baseDescription.Substring(lastIndex, match.Index - lastIndex);
                result.Append(sub);

                // A placeholder without an id still gets "U+" with an empty id after the plus.
                // Running RegisterArgument twice prefixes again, giving "U+U+s1".
                var replacement = string.Format(
                    "$[{0}:{1}+{2}:{3}]",
                    match.Groups["type"].Value,
                    uid,
                    match.Groups["id"].Value,
                    match.Groups["value"].Value);
                result.Append(replacement);

                lastIndex = match.Index + match.Length;
            }

            // Copies the text after the last placeholder. With no matches at all, the whole
            // description is copied unchanged.
            if (lastIndex < baseDescription.Length)
            {
                result.Append(baseDescription.Substring(lastIndex));
            }

            return result.ToString();
        }
   
        /// <summary>
        /// Looks for an argument whose FullUid equals id, so the id passed in must be in the same
        /// prefixed form that RegisterArgument produces.
        /// </summary>
        internal static bool DescriptionContainsArgumentUid(string description, string id)
        {
            return ArgsFrom(description)
                .Count(arg => arg.FullUid.CompareTo(id) == 0) > 0;
        }

        /// <summary>
        /// Evaluated lazily through yield, so the regex runs only when the result is enumerated,
        /// and again on each enumeration.
        /// </summary>
        internal static IEnumerable<MethodArgument> ArgsFrom(string description)
        {
            var matches = Regex.Matches(description, ArgumentFormat);
            foreach (Match match in matches)
            {
                // Type tags are compared case-sensitively. An unknown tag falls back to Any
                // instead of failing.
                var type = MethodArgument.ArgType.Any;
                switch (match.Groups["type"].Value)
                {
                    case Type.MarkerTypes:
                        type = MethodArgument.ArgType.Marker;
                        break;
                    case Type.Period:
                        type = MethodArgument.ArgType.Period;
                        break;
                    case Type.Seconds:
                        type = MethodArgument.ArgType.Seconds;
                        break;
                    case Type.PositiveValue:
                        type = MethodArgument.ArgType.PositiveValue;
                        break;
                    case Type.Value:
                        type = MethodArgument.ArgType.Value;
                        break;
                    case Type.PositiveInteger:
                        type = MethodArgument.ArgType.PositiveInteger;
                        break;
                    case Type.Signal:
                        type = MethodArgument.ArgType.Signal;
                        break;
                }

                // The id is an empty string when the placeholder has no id part.
                var id = match.Groups["id"].Value;
                var value = match.Groups["value"].Value;

                yield return new MethodArgument(id, type, value);
            }
        }

    }
}
