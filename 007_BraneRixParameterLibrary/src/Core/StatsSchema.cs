/*
 * Keywords and regular expressions that define the grammar StatisticalInterpreter reads. Most
 * patterns start with ^ because the interpreter matches them against the start of the remaining
 * text and then cuts off the match length. A trailing \.? also swallows the dot that separates
 * segments.
 */
using System;

namespace BraneRix.ParameterLibrary.Core
{
    internal static class StatsSchema
    {
        public static class Keywords
        {
            public const string NamedPrefix = "named";

            public const string Stats = "stats";
            public const string Markers = "Markers";

            public const string OverlappingReference = "OverlappingReference";
            public const string StartingInReference = "StartingInReference";
            public const string EndingInReference = "EndingInReference";

            public const string Overlapping = "Overlapping";
            public const string NotOverlapping = "NotOverlapping";
            public const string StartingIn = "StartingIn";
            public const string EndingIn = "EndingIn";
            public const string FollowedBy = "FollowedBy";
            public const string NotFollowedBy = "NotFollowedBy";
            public const string PrecededBy = "PrecededBy";
            public const string Near = "Near";
            public const string NotNear = "NotNear";
            public const string NotPrecededBy = "NotPrecededBy";
            public const string Trimmed = "Trimmed";

            public const string Periods = "Periods";
            public const string Signal = "Signal";
            public const string SignalCondition = "SignalCondition";
            public const string Histogram = "Histogram";

            public const string Epoch = "Epoch";
            public const string AsReference = "AsReference";
            public const string LinkRelation = "LinkRelation";

            public const string Seconds = "Seconds";
            public const string Floating = "Floating";
        }

        public static class Patterns
        {
            public static readonly string MethodPart = "(?<methodName>.+)";
            /// <summary>
            /// Optional bracketed filter; the greedy .+ captures up to the last ']' that the rest
            /// of the enclosing pattern still allows.
            /// </summary>
            public static readonly string FilterPart = "(\\[(?<filter>.+)\\])?";

            public static readonly string Stats = String.Format("^{0}\\.?", Keywords.Stats);
            public static readonly string AsReference = String.Format("^{0}\\(\\)\\.?", Keywords.AsReference);
            /// <summary>
            /// This pattern is not anchored, and its greedy .+ captures everything through the last
            /// ".AsReference()". For example, "Markers.Count().AsReference().Periods" captures
            /// "Markers.Count().AsReference()".
            /// </summary>
            public static readonly string ContainingAsReference = String.Format("(?<filter>.+\\.{0}\\(\\))\\.?", Keywords.AsReference);

            /// <summary>
            /// Accepts named periods and day periods with an hour offset, e.g. "(day2+6, named:a(2))";
            /// the day pattern is applied to this captured text afterwards.
            /// </summary>
            public static readonly string ByPeriodFilter = String.Format("^\\((?<byPeriod>((named:\\w+(\\(\\d+\\))?|days?\\d*\\+\\d+)(,\\s*(named:\\w+(\\(\\d+\\))?|days?\\d*\\+\\d+))*))\\)\\.?");
            /// <summary>
            /// "[Types(a|b)]." gives byType "Types(a|b)"; the bracket contents cannot include ']'.
            /// </summary>
            public static readonly string ByTypeFilter = String.Format("^(\\[(?<byType>[^\\]]+)\\])\\.?");

            /// <summary>
            /// "Markers[Types(a)].Count" gives filter "Types(a)" and methodName "Count"; without
            /// brackets, the method follows "Markers." directly.
            /// </summary>
            public static readonly string Markers = String.Format("^{0}{1}\\.{2}", Keywords.Markers, FilterPart, MethodPart);
            /// <summary>
            /// Matches any text beginning with Periods, and captures methodName only when a dot
            /// follows.
            /// </summary>
            public static readonly string Time = String.Format("^{0}(\\.{1})?", Keywords.Periods, MethodPart);
            /// <summary>
            /// args ends at the first ')', so a signal location cannot itself contain a closing
            /// parenthesis.
            /// </summary>
            public static readonly string Signal = String.Format("^{0}\\((?<args>[^\\)]+)\\)\\.?", Keywords.Signal);

            /// <summary>
            /// Not anchored, and applied to the captured period list: "day2+6" gives dayOffset "2"
            /// and hourOffset "6", while "days+6" gives dayOffset "s".
            /// </summary>
            public static readonly string Day = String.Format("day(?<dayOffset>s?\\d*)(\\+(?<hourOffset>\\d+))");
        }
    }
}
