/*
 * Describes the respiration report part to the host by giving its category, thumbnail, ID, name
 * and version, and builds a new part on request.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts
{
	public sealed class RespirationPartPlugin : ReportPartPlugin
	{
		public override string Category
		{
			get
			{ return Strings.CategoryRespiratory; }
		}

		public override Image Thumbnail
		{
			get
			{ return BraneRix.PSGReportParts.Properties.Resources.LorvitorRespInfo; }
		}

		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			// The workspace is not used, and each call returns a separate new part.
			return new RespirationReportPart();
		}

		public override string ID
		{
			// The ID is a fixed string, while Name comes from the Strings resources.
			get { return "BraneRix.ReportPart.LorvitorRespiration"; }
		}

		public override string Name
		{
			get { return Strings.Report_RespirationName; }
		}

		public override Version Version
		{
			get { return new Version(1, 0, 0); }
		}

        public override System.Windows.Forms.Control CreateEditor()
        {
            // No editor control is supplied for this part.
            return null;
        }
	}
}
