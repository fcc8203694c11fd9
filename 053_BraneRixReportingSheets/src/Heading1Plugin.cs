/*
 * Describes a heading report part to the host through overridden members. The category, name and
 * thumbnail come from shared string and image resources. The identifier and version are fixed, and
 * two factories create the part and its editor.
 */
using System.Drawing;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.ReportingSheets.Properties;
using System.Windows.Forms;

namespace BraneRix.ReportingSheets
{
    public class Heading1Plugin : ReportPartPlugin
    {
        public override string Category
        {
            get
            {
                return Strings.CategroyGrouping;
            }
        }

        public override Image Thumbnail
        {
            get
            {
                return Resources.Heading1;
            }
        }

        /// <summary>
        /// Each call builds a fresh Heading1, and the workspace argument is not used.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new Heading1();
        }

        /// <summary>
        /// A constant literal that stays the same across instances.
        /// </summary>
        public override string ID
        {
            get { return "BraneRix.ReportPart.Title"; }
        }

        public override string Name
        {
            get { return Strings.TitleName; }
        }

        public override System.Version Version
        {
            get { return new System.Version(1, 0, 0); }
        }

        /// <summary>
        /// Returns a new HeadingEditor on every call, so no editor instance is shared.
        /// </summary>
        public override Control CreateEditor()
        {
            return new HeadingEditor();
        }
    }
}
