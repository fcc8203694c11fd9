/*
 * Gives the partial report class its disposal override, which adds no cleanup of its own and
 * passes all disposal on to the ActiveReports base report.
 */
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.PSGReportParts.Properties;
using BraneRix.ParameterLibrary;
using BraneRix.ReportEngine;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms;
namespace BraneRix.PSGReportParts.AASM
{
    public partial class AasmRespiratoryEvents : DataDynamics.ActiveReports.ActiveReport
        , IReportPart, IReportPeriodsProvider
    {
        protected override void Dispose(bool disposing)
        {
            // Passing the flag through keeps the base's distinction between explicit disposal and
            // finalization.
            base.Dispose(disposing);
        }
    }
}
