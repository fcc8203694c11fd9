/*
 * Supplies a sleep summary graph to a report host as a plugin: the host can read its fixed ID,
 * localized name and category, version and thumbnail, and calls CreateReportPart to get a graph
 * instance.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.PSGReportParts.Properties;
using BraneRix.SignalProcessing;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// A reportpart plugin to show a sleep summary graph
    /// </summary>
    public sealed class SleepStatisticsGraphPlugin : ReportPartPlugin
    {
        public override System.Drawing.Image Thumbnail
        {
            get { return Resources.SleepSummaryGraph; }
        }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // The workspace argument is not used; each call builds a separate graph object.
            return new SleepStatisticsGraph();
        }

        public override String ID
        {
            // Returns the same constant string on every call.
            get { return "BraneRix.ReportPart.SleepStatisticsGraph"; }
        }

        public override String Name
        {
            get { return CommonStrings.Strings.Report_SleepSummaryGraph; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override Control CreateEditor()
        {
            // Returns null, so this plugin supplies no editor control.
            return null;
        }

        public override String Category
        {
            get { return CommonStrings.Strings.CategorySleep; }
        }
    }
}
