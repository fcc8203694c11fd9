/*
 * Renders an event's data as one line of text by walking it recursively. The public Format
 * overloads wrap the result in Prefix and Suffix. The private overload picks, in a fixed order, a
 * string, a registered type formatter, a dictionary, any other enumerable, or a plain value.
 * Nesting depth starts at 1 and each container level adds one; past MaximumDepth a container shows
 * as {...} or [...]. Copy builds a separate formatter with the same settings and copied type
 * formatters.
 */
using System;
using System.Collections;
using System.Text;

namespace BraneRix.Logging.DataFormatters
{
    /// <summary>
    /// Formats an event's data on one line between Prefix and Suffix: a dictionary as
    /// {key=value, ...}, any other list as [a, b, ...], a value through its type formatter or the
    /// formats and true/false texts of <see cref="DataFormatter"/>. No data (null) gives no text.
    /// </summary>
    public sealed class FlatDataFormatter : DataFormatter
    {
        /// <summary>
        /// Prefix and Suffix both default to empty, so by default only the data itself is written.
        /// </summary>
        public string Prefix { get; set; } = string.Empty;

        public string Suffix { get; set; } = string.Empty;

        public override string Format(object o)
        {
            StringBuilder sb = new StringBuilder(64);
            Format(o, sb);
            return sb.ToString();
        }

        /// <summary>
        /// A null top-level object writes nothing, not even Prefix and Suffix, while a null inside
        /// a container prints as null.
        /// </summary>
        public override void Format(object o, StringBuilder sb)
        {
            if (o == null) return;
            sb.Append(Prefix);
            Format(o, sb, 1);
            sb.Append(Suffix);
        }

        /// <summary>
        /// Example with MaximumDepth 1, Prefix "&lt;" and Suffix "&gt;": {a=[1,2]} gives
        /// "&lt;{a=[...]}&gt;", because the dictionary sits at depth 1 (not above the limit) and
        /// the list at depth 2.
        /// </summary>
        private void Format(object o, StringBuilder sb, int depth)
        {
            if (o == null) { sb.Append("null"); return; }
            // Strings are checked before IEnumerable; otherwise a string would be listed as its
            // characters in brackets.
            if (o is string s) { sb.Append(s); return; }
            TypeFormatter typeFormatter = GetTypeFormatter(o.GetType());
            if (typeFormatter != null) { sb.Append(typeFormatter.Format(o)); return; }
            // Dictionaries must be caught before the IEnumerable branch, or they would be listed
            // as key/value entries in square brackets.
            if (o is IDictionary dictionary)
            {
                if (depth > MaximumDepth) { sb.Append("{...}"); return; }
                sb.Append('{');
                object[] keys = _isKeySortingEnabled ? SortKeys(dictionary) : GetKeys(dictionary);
                for (int i = 0; i < keys.Length; i++)
                {
                    if (i > 0) sb.Append(", ");
                    Format(keys[i], sb, depth + 1);
                    sb.Append('=');
                    Format(dictionary[keys[i]], sb, depth + 1);
                }
                sb.Append('}');
                return;
            }
            if (o is IEnumerable enumerable)
            {
                if (depth > MaximumDepth) { sb.Append("[...]"); return; }
                sb.Append('[');
                object[] elements = _isListSortingEnabled ? Sort(enumerable) : GetElements(enumerable);
                for (int i = 0; i < elements.Length; i++)
                {
                    if (i > 0) sb.Append(", ");
                    Format(elements[i], sb, depth + 1);
                }
                sb.Append(']');
                return;
            }
            sb.Append(FormatValue(o));
        }

        /// <summary>
        /// A bool always uses the true/false texts; every other case applies its format only when
        /// one is set and non-empty, and falls back to ToString otherwise.
        /// </summary>
        private string FormatValue(object o)
        {
            switch (o)
            {
                case bool b: return b ? _trueValue : _falseValue;
                case DateTime d when !string.IsNullOrEmpty(_dateTimeFormat): return d.ToString(_dateTimeFormat);
                case decimal m when !string.IsNullOrEmpty(_decimalFormat): return m.ToString(_decimalFormat);
                case double d when !string.IsNullOrEmpty(_doubleFormat): return d.ToString(_doubleFormat);
                case float f when !string.IsNullOrEmpty(_floatFormat): return f.ToString(_floatFormat);
                case long l when !string.IsNullOrEmpty(_longFormat): return l.ToString(_longFormat);
                case int i when !string.IsNullOrEmpty(_integerFormat): return i.ToString(_integerFormat);
                default: return o.ToString();
            }
        }

        public override DataFormatter Copy()
        {
            FlatDataFormatter formatter = new FlatDataFormatter { Prefix = Prefix, Suffix = Suffix, MaximumDepth = MaximumDepth };
            // The copy gets each type formatter's own Copy rather than the same instances.
            foreach (TypeFormatter typeFormatter in TypeFormatters) formatter.AddTypeFormatter(typeFormatter.Copy());
            formatter._dateTimeFormat = _dateTimeFormat;
            formatter._decimalFormat = _decimalFormat;
            formatter._doubleFormat = _doubleFormat;
            formatter._falseValue = _falseValue;
            formatter._floatFormat = _floatFormat;
            formatter._integerFormat = _integerFormat;
            formatter._isKeySortingEnabled = _isKeySortingEnabled;
            formatter._isListSortingEnabled = _isListSortingEnabled;
            formatter._longFormat = _longFormat;
            formatter._trueValue = _trueValue;
            return formatter;
        }
    }
}
