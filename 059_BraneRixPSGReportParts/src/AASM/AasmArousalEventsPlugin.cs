/*
 * Describes the AasmArousalEvents report part through ReportPartPlugin overrides, returning its
 * category, name, fixed ID and version, building a new part on request, and supplying no thumbnail
 * or editor.
 */
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts.AASM
{
    public class AasmArousalEventsPlugin: ReportPartPlugin
    {
        public override string Category
        {
            get { return Strings.CategoryAasm; }
        }

        public override Image Thumbnail
        {
            get { return null; }
        }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // The workspace argument is not used, and each call returns a separate new part.
            return new AasmArousalEvents();
        }
        
        public override string ID
        {
            get
            {
                // A literal string, unlike Name and Category, which are read from Strings.
                return "BraneRix.ReportPart.AasmArousalEvents";
            }
        }
 
        public override string Name
        {
            get
            {
                return Strings.Report_ArousalEvents;
            }
        }

        public override System.Version Version
        {
            // Always 1.0, built fresh on each read.
            get { return new System.Version(1,0); }
        }
        
        public override Control CreateEditor()
        {
            return null;
        }
    }
}
