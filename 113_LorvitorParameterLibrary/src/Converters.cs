using System;

namespace Lorvitor.ParameterLibrary
{
    public static class Converters
    {
        /// <summary>
        /// Parses with the current culture and throws on non-numeric or overflowing text; nothing
        /// here rejects zero or negative values.
        /// </summary>
        public static Func<string, object> PositiveInteger = value => int.Parse(value);
        // Boxed as double: the conditions unbox it with (double), as the Float gives.
        public static Func<string, object> Float = value => (double)float.Parse(value);
    }
}
