/*
 * Describes a CPAP sequence report part as a plugin: overrides of ReportPartPlugin give its
 * category, display name, fixed ID and version, and factory methods build a new report part and a
 * new editor control on each call.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.PSGReportParts;
using System.Windows.Forms;
using System.Drawing;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts
{
    public sealed class CPAPSequenceReportPart2Plugin : ReportPartPlugin
    {
        public override string Category
        {
            get { return Strings.CategoryFlowGenerator; }
        }


        public override Image Thumbnail
        {
            // No thumbnail image is supplied, so callers receive null.
            get { return null; }
        }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new CPAPSequenceReportPart2();
        }

        public override string ID
        {
            get { return "BraneRix.ReportPart.CPAPSequenceReport2"; }
        }

        public override string Name
        {
            get { return Strings.Report_CPAPSequence2; }
        }

        public override Version Version
        {
            // A new Version 1.0.0 instance is built on each read.
            get { return new Version(1, 0, 0); }
        }

        public override Control CreateEditor()
        {
            return new CPAPReportPartEditor();
        }
    }
}
