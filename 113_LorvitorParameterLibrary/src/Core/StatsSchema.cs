/*
 * Holds the regex patterns and keyword constants for the stats definition grammar. The patterns
 * are built from Keywords by interpolation, so renaming a keyword changes what they match. Most
 * patterns are anchored with ^ and end in an optional dot, which lets a parser match a leading
 * segment and strip it before reading the rest.
 */
namespace Lorvitor.ParameterLibrary.Core
{
  static class StatsSchema
  {
    public static class Patterns
    {
      public static readonly string MethodPart = @"(?<methodName>.+)";
      
      /// <summary>
      /// The greedy .+ reaches the last ']' that still lets the pattern succeed, so
      /// "Markers[x].Count" captures filter "x" and method "Count".
      /// </summary>
      public static readonly string FilterPart = @"(\[(?<filter>.+)\])?";
      public static readonly string Stats = $@"^{Keywords.Stats}\.?";
      public static readonly string AsReference = $@"^{Keywords.AsReference}\(\)\.?";
      /// <summary>
      /// This pattern is not anchored, and its filter group captures everything up to and including
      /// ".AsReference()".
      /// </summary>
      public static readonly string ContainingAsReference = $@"(?<filter>.+\.{Keywords.AsReference}\(\))\.?";
      /// <summary>
      /// Matches "(named:a,named:b(2))": names are separated by commas with no spaces, and each may
      /// carry a numeric count in parentheses.
      /// </summary>
      public static readonly string ByPeriodFilter = @"^\((?<byPeriod>(named:\w+(\(\d+\))?(,named:\w+(\(\d+\))?)*))\)\.?";
      public static readonly string ByTypeFilter = @"^(\[(?<byType>[^\]]+)\])\.?";

      public static readonly string Markers = $@"^{Keywords.Markers}{FilterPart}\.{MethodPart}";
      /// <summary>
      /// "Periods" alone matches, because the method segment is optional.
      /// </summary>
      public static readonly string Time = $@"^{Keywords.Periods}(\.{MethodPart})?";

      /// <summary>
      /// The args group stops at the first ')', so the arguments cannot contain parentheses.
      /// </summary>
      public static readonly string Signal = $@"^{Keywords.Signal}\((?<args>[^\)]+)\)\.?";

      /// <summary>
      /// "day3+4" gives dayOffset "3" and hourOffset "4", and "days+2" gives dayOffset "s"; the
      /// "+hours" part is required.
      /// </summary>
      public static readonly string Day = @"day(?<dayOffset>s?\d*)(\+(?<hourOffset>\d+))";
    }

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
      /// <summary>
      /// These last three keywords are the prefixes FilterArgument writes before the colon.
      /// </summary>
      public const string LinkRelation = "LinkRelation";
      public const string Seconds = "Seconds";
      public const string Floating = "Floating";
    }
  }
}
