/*
 * Registers the small title part with the report host by giving its category, display name,
 * thumbnail, fixed ID and version 1.0.0. It builds a new ReportSmallTitleSubReport on each call,
 * ignoring the workspace argument, and pairs the part with a ReportTitleEditor for its settings.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Drawing;
using System.Windows.Forms;


namespace BraneRix.ReportingSheets
{
	using CommonStrings = BraneRix.CommonStrings.Strings;
	public class ReportSmallTitleSubReportPlugin : ReportPartPlugin
	{
		public override string Category
		{
			get { return CommonStrings.CategroyGrouping; }
		}

		public override Image Thumbnail
		{
			get { return global::BraneRix.ReportingSheets.Properties.Resources.ReportSmallTitle; }
		}

		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			return new ReportSmallTitleSubReport();
		}

		public override string ID
		{
			get { return "BraneRix.ReportPart.ReportSmallTitle"; }
		}

		public override string Name
		{
			get { return CommonStrings.SmallReportTitle; }
		}

		public override Version Version
		{
			get { return new Version(1, 0, 0); }
		}

		public override Control CreateEditor()
		{
			return new ReportTitleEditor();
		}
	}
}
