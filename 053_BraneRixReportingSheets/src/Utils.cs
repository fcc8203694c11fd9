using DataDynamics.ActiveReports;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// The report parts' translation helper: the Utils does the work.
    /// </summary>
    class Utils
    {
        internal static void UpdateTranslations(ControlCollection items)
        {
            BraneRix.PSGReportParts.Utils.UpdateTranslations(items);
        }
    }
}
