/*
 * Holds the regular-expression patterns for filter definitions, each built once from CommonStrings
 * templates when the type is first used. Several patterns are composed from the terminator, the
 * separator and the With word, so the parts are shared instead of being repeated in each template.
 */
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary.Core
{
    internal static class DefinitionPatterns
    {
        public static class Filters
        {
            /// <summary>
            /// Static initializers run in the order they are written, so Terminator and Separator
            /// must stay above MarkerDefinition and PeriodDefinition, which read them; moved below,
            /// those patterns would be formatted while these fields are still null.
            /// </summary>
            public static readonly string Terminator = CommonStrings.DefinitionEnd;
            public static readonly string Separator = CommonStrings.DefinitionSeparator;
            public static readonly string EpochFilter = string.Format(CommonStrings.EpochBaseFilterPattern, CommonStrings.AnyEpochRegexPattern);
            public static readonly string LowerBound = string.Format(CommonStrings.LowerBoundPattern, CommonStrings.NumberRegexPattern);
            public static readonly string UpperBound = string.Format(CommonStrings.UpperBoundPattern, CommonStrings.NumberRegexPattern);
            public static readonly string Condition = CommonStrings.ConditionPattern;
            public static readonly string Attribute = CommonStrings.AttributePattern;
            public static readonly string MarkerDefinition = string.Format(CommonStrings.MarkerDefinitionPattern, CommonStrings.With, Separator, Terminator);
            public static readonly string PeriodDefinition = string.Format(CommonStrings.PeriodDefinitionPattern, CommonStrings.PeriodRegexPattern, Terminator);
            public static readonly string SignalDefinition = string.Format(CommonStrings.SignalDefinitionPattern, CommonStrings.With);
            /// <summary>
            /// Formatted with no arguments, so the template is used as written except that doubled
            /// braces collapse to single ones.
            /// </summary>
            public static readonly string ResidenceTime = string.Format(CommonStrings.ResidenceTimePattern);
        }
    }
}
