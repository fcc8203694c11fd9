using System;
using System.Drawing;
using System.Linq;
using DataDynamics.ActiveReports;
using Lorvitor.ComponentModel;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// The marker comparison's sub-report (written from its caller, MarkerComparisonReportPart, which hands it
    /// the part's properties and the table of differences): a row per table row, as the epoch comparison's sub-report lays
    /// them out ("Description_0", "Subj_0", "Ref_0", "Diff_0", "PDiff_0", …). With the editor's ShowWarning set (its
    /// default), a difference whose share is larger than its WarningThreshold (per cent, default 20) is shown in red.
    /// </summary>
    public class MarkerComparisonSubReportPart : EpochComparisonSubReportPart
    {
        private readonly bool _showWarning = true;
        private readonly double _warningThreshold = 20.0;

        public MarkerComparisonSubReportPart(PropertyBag properties)
        {
            if (properties.ValueExists("ShowWarning", typeof(bool)))
                _showWarning = (bool)properties["ShowWarning"];
            if (properties.ValueExists("WarningThreshold", typeof(double)))
                _warningThreshold = (double)properties["WarningThreshold"];
            ReportStart += MarkWarnings;
        }

        private void MarkWarnings(object sender, EventArgs e)
        {
            if (!_showWarning)
                return;
            foreach (TextBox cell in Sections.SelectMany(s => s.Controls).OfType<TextBox>().Where(c => c.Name.StartsWith("PDiff_")))
                if (double.TryParse(cell.Text, out double percentage) && Math.Abs(percentage) > _warningThreshold)
                    cell.ForeColor = Color.Red;
        }
    }
}
