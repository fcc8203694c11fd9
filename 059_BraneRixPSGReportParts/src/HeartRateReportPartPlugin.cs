/*
 * Describes a heart rate report part for the pulse oximetry category, giving its thumbnail, fixed
 * ID, name and version. Each request creates a new part, and no editor control is supplied.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts
{
	public sealed class HeartRateReportPartPlugin : ReportPartPlugin
	{
		public override string Category
		{
			get { return Strings.Report_PulseOximetryCategory; }
		}

		public override Image Thumbnail
		{
			get { return Properties.Resources.HeartRateOverview; }
		}

		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			// Every call returns a separate new instance.
			return new HeartRateReportPart();
		}

		public override string ID
		{
			get { return "BraneRix.ReportPart.HeartRate"; }
		}

		public override string Name
		{
			get { return "Heart Rate Overview"; }
		}

		public override Version Version
		{
			get { return new Version(1, 0, 0); }
		}

		public override Control CreateEditor()
		{
			// Returns no editor control.
			return null;
		}
	}
}
