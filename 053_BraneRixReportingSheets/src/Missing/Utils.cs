using DataDynamics.ActiveReports;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// The report parts' translation helper (in no part under this name): 059's Utils does the work.
    /// </summary>
    class Utils
    {
        internal static void UpdateTranslations(ControlCollection items)
        {
            BraneRix.PSGReportParts.Utils.UpdateTranslations(items);
        }
    }
}
