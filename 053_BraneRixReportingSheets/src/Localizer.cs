using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// The editors' default texts by id and scope, written from the hypnogram editor: the default of its graph-height
    /// box, the part's own default height of 100 (HypnogramSubReport), as the newer editors' boxes hold it.
    /// </summary>
    internal static class Localizer
    {
        internal const string SigOneScope = "SigOne";

        internal static string GetString(StringId id, string scope)
        {
            return id == StringId.PageBoundaries ? "100" : id.ToString();
        }
    }

    internal enum StringId
    {
        PageBoundaries
    }

    /// <summary>The editors' messages: the common strings the newer editors show.</summary>
    internal static class StringRepository
    {
        internal static string DurationRangeError { get { return Strings.ValueRangeError; } }

        internal static string NaN { get { return Strings.InvalidValue; } }
    }
}
