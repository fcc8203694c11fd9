/*
 * Registers the apnea days report part with the host by supplying its respiratory category,
 * thumbnail, localized name, fixed ID and version 1.0.0, and builds a fresh report part whenever
 * one is requested.
 */
using System;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.PSGReportParts.Properties;

namespace BraneRix.PSGReportParts
{
    public sealed class ApneaDaysReportPartPlugin : ReportPartPlugin
    {
        public override string Category
        {
            get { return Strings.CategoryRespiratory; }
        }

        public override System.Drawing.Image Thumbnail
        {
            get
            {
                return Resources.ApneaDaysInfo;
            }
        }

        /// <summary>
        /// The workspace argument is not used, and each call returns a new, separate
        /// ApneaDaysReportPart.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new ApneaDaysReportPart();
        }

        public override string ID
        {
            get { return "BraneRix.ReportPart.ApneaDaysReportPart"; }
        }

        public override string Name
        {
            get { return Strings.Report_ApneaDaysName; }
        }

        public override Version Version
        {
            // A new Version object is built on every access.
            get { return new Version(1, 0, 0); }
        }

        public override System.Windows.Forms.Control CreateEditor()
        {
            // Returning null means this plugin supplies no editor control.
            return null;
        }
    }
}
