/*
 * Describes an arousal summary report part to the host plugin system through fixed identity
 * strings, a category from a shared string table, a version, a thumbnail image, and factories for
 * the part and its editor.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.PSGReportParts.Properties;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts
{
    public sealed class ArousalSummaryPartPlugin : ReportPartPlugin
    {
        public override string ID
        {
            get { return "BraneRix.ReportPart.ArousalSummary"; }
        }

        public override string Name
        {
            get { return "Arousal Summary"; }
        }

        public override string Category
        {
            get { return Strings.CategoryRespiratory; }
        }

        public override System.Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override System.Drawing.Image Thumbnail
        {
            get { return Resources.ArousalSummary; }
        }

        /// <summary>
        /// Each call builds a fresh ArousalSummaryReportPart, and the workspace argument is not
        /// passed on to it.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new ArousalSummaryReportPart();
        }

        /// <summary>
        /// No editor control is created here, so callers get null.
        /// </summary>
        public override System.Windows.Forms.Control CreateEditor()
        {
            return null;
        }

    }
}
