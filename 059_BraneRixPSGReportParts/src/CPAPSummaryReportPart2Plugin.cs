/*
 * Describes the second CPAP summary report part type under the flow generator category, with its
 * own ID and name, and builds a new CPAPSummaryReportPart2 or settings editor on each call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.PSGReportParts
{
	public sealed class CPAPSummaryReportPart2Plugin : ReportPartPlugin
	{
		public override string Category
		{
			get
			{
				return Strings.CategoryFlowGenerator;
			}
		}

		public override Image Thumbnail
		{
			get
			{
				return null;
			}
		}

		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			return new CPAPSummaryReportPart2();
		}

		public override string ID
		{
			get
			{
				return "BraneRix.ReportPart.CPAPSummaryReport2";
			}
		}

		public override string Name
		{
			get
			{
				return Strings.Report_CPAPSummary2;
			}
		}

		public override Version Version
		{
			get
			{
				return new Version(1, 0, 0);
			}
		}

		/// <summary>
		/// Shared editor; its Apply stores only the fields whose text box is non-empty, leaving the
		/// other value as it was.
		/// </summary>
		public override Control CreateEditor()
		{
			return new CPAPReportPartEditor();
		}
	}
}
