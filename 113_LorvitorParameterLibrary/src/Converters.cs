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
        public static Func<string, object> Float = value => float.Parse(value);
    }
}
