// Written from its callers. The one-page summary calls GetQualityString with a signal's quality as a fraction of one
// (its share of time free of artifacts) and shows the word beside the percentage; the words are the part's resources
// QualityExcellent, QualityGood, QualityFair and QualityPoor.
using BraneRix.PSGReportParts.Properties;

namespace BraneRix.PSGReportParts
{
    internal static class PSGReportUtils
    {
        public static string GetQualityString(double quality)
        {
            if (double.IsNaN(quality)) return string.Empty;
            if (quality >= 0.9) return Resources.QualityExcellent;
            if (quality >= 0.75) return Resources.QualityGood;
            if (quality >= 0.5) return Resources.QualityFair;
            return Resources.QualityPoor;
        }
    }
}
