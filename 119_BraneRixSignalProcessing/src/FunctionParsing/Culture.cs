using System.Globalization;

namespace BraneRix.SignalProcessing.FunctionParsing
{
    /// <summary>The culture the formula functions format their results in (Culture.Invariant).</summary>
    internal static class Culture
    {
        public static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    }
}
