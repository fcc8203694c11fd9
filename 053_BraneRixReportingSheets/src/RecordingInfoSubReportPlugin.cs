/*
 * Describes a recording-information report part to the host through overridden members. The
 * category, name and thumbnail come from shared resources. The identifier and version are fixed.
 */
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.ReportingSheets.Properties;

namespace BraneRix.ReportingSheets
{
    public class RecordingInfoSubReportPlugin : ReportPartPlugin
    {
        public override string Category
        {
            get
            {
                return Strings.CategroryInformation;
            }
        }

        public override Image Thumbnail
        {
            get
            {
                return Resources.RecordingInformation;
            }
        }

        /// <summary>
        /// Each call builds a new RecordingInfoSubReport and ignores the workspace.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new RecordingInfoSubReport();
        }

        public override string ID
        {
            get { return "BraneRix.ReportPart.RecordingInformation"; }
        }

        public override string Name
        {
            get { return Strings.RecordingInfoName; }
        }

        public override System.Version Version
        {
            // A new Version object of 1.0.0 is built on each read.
            get { return new System.Version(1, 0, 0); }
        }

        /// <summary>
        /// Returns null rather than a control, so callers must handle this part having no editor.
        /// </summary>
        public override Control CreateEditor()
        {
            return null;
        }
    }
}
