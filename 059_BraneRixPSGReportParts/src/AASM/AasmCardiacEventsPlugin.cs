/*
 * Describes the cardiac events report part to the report engine. It gives the part the same
 * category as the movement part, a fixed ID, a localized name and version 1.0. It has no thumbnail
 * and no editor, and it creates a new AasmCardiacEvents on each call.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.CommonStrings;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.Statistics;
using BraneRix.ReportEngine;

namespace BraneRix.PSGReportParts.AASM
{
    public class AasmCardiacEventsPlugin : ReportPartPlugin
    {
        public override string Category { get { return Strings.CategoryAasm; } }
        public override Image Thumbnail { get { return null; } }

        /// <summary>
        /// Ignores the workspace and builds a new part on every call, so callers do not share
        /// instances.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new AasmCardiacEvents();
        }

        /// <summary>
        /// This string identifies the part, so changing it breaks anything that looks the part up
        /// by the old ID.
        /// </summary>
        public override string ID
        {
            get { return "BraneRix.ReportPart.AasmCardiacEvents"; }
        }

        public override string Name
        {
            get { return Strings.Report_CardiacEvents; }
        }

        public override Version Version
        {
            get { return new Version(1, 0); }
        }

        public override Control CreateEditor()
        {
            return null;
        }
    }
}
