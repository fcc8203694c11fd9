/*
 * Describes the respiratory-events report part to the host through a category, display name, fixed
 * string ID and version 1.0, and builds the part itself on request, with null for both thumbnail
 * and editor.
 */
using System.Drawing;
using System.Windows.Forms;

using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;

namespace BraneRix.PSGReportParts.AASM
{
    public class AasmRespiratoryEventsReportPartPlugin : ReportPartPlugin
    {
        #region IReportPartPlugin Members

        public override string Category
        {
            get
            {
                return Strings.CategoryAasm;
            }
        }

        public override System.Drawing.Image Thumbnail
        {
            get { return null; }
        }

        /// <summary>
        /// The workspace argument is not used, and each call returns a new AasmRespiratoryEvents
        /// instance, so parts made by this plugin share no state through it.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new AasmRespiratoryEvents();
        }

        public override string ID
        {
            // The ID is a literal, unlike Name and Category, which are read from the Strings
            // class.
            get { return "BraneRix.ReportPart.AasmRespiratoryEvents"; }
        }

        public override string Name
        {
            get { return Strings.Report_RespiratoryEvents; }
        }

        public override System.Version Version
        {
            get { return new System.Version(1, 0); }
        }

        #endregion

        public override Control CreateEditor()
        {
            return null;
        }
    }
}
