/*
 * Describes a respiration-category report part for flow limitation and builds instances of it. The
 * descriptive properties return fixed values or resources, CreateReportPart hands back a new
 * FlowLimitationReportPart, and CreateEditor offers no editor.
 */
namespace BraneRix.PSGReportParts
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using BraneRix.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.ApplicationModel;
    using BraneRix.UI.Forms;

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This class is completely auto-generated soon to be changed.")]
    public sealed class FlowLimitationReportPartPlugin : ReportPartPlugin
    {
        public override string Category
        {
            get { return Strings.CategoryRespiration; }
        }

        public override Image Thumbnail
        {
            get { return Properties.Resources.FlowLimitation; }
        }

        /// <summary>
        /// Builds a new part on every call; the workspace argument is ignored, so nothing from it
        /// reaches the part.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new FlowLimitationReportPart();
        }

        public override string ID
        {
            get { return "BraneRix.ReportPart.FlowLimitation"; }
        }

        public override string Name
        {
        	get { return Strings.FlowLimitation; }
        }

        public override Version Version
        {
            get {
                return new Version(1, 0, 0);
            }
        }

        /// <summary>
        /// Returning null means this plugin supplies no editor control.
        /// </summary>
        public override System.Windows.Forms.Control CreateEditor()
        {
            return null;
        }
    }
}
