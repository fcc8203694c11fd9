/*
 * Describes the EtCO2 report part to the report framework through a localized category and name, a
 * resource thumbnail, a fixed ID and version 1.0.0, and creates a new report part on request.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using BraneRix.CommonStrings;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.Statistics;
using BraneRix.UI.Forms;

using BraneRix.PSGReportParts.Properties;


namespace BraneRix.PSGReportParts
{
	public sealed class EtCO2ReportPartPlugin : ReportPartPlugin
	{
		public override string Category
		{
			get
			{
				return Strings.Report_EtCO2Category;
			}
		}

		public override Image Thumbnail
		{
			get
			{
				return Resources.EtCO2Overview;
			}
		}

		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			// The workspace argument is not used; each call returns a separate EtCO2ReportPart
			// instance.
			return new EtCO2ReportPart();
		}


		public override string ID
		{
			get
			{
				// Literal identifier, unlike the localized Name and Category.
				return "BraneRix.ReportPart.EtCO2";
			}
		}

		public override string Name
		{
			get
			{
				return Strings.Report_EtCO2Overview;
			}
		}

		public override Version Version
		{
			get
			{
				return new Version(1, 0, 0);
			}
		}

		public override Control CreateEditor()
		{
			// Always returns null; no editor control is built.
			return null;
		}


	}
}
