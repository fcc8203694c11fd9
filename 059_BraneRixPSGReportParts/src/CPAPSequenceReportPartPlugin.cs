/*
 * Describes a CPAP sequence report part type through category, display name, ID and version, and
 * builds a new CPAPSequenceReportPart or CPAPReportPartEditor on each call. The editor is the same
 * one both CPAP summary plugins return.
 */
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.PSGReportParts
{
	public sealed class CPAPSequenceReportPartPlugin : ReportPartPlugin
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
			return new CPAPSequenceReportPart();
		}

		public override string ID
		{
			get
			{
				// Literal ID, distinct from both CPAP summary plugins' IDs.
				return "BraneRix.ReportPart.CPAPSequenceReport";
			}
		}

		public override string Name
		{
			get
			{
				return Strings.Report_CPAPSequence;
			}
		}

		public override System.Version Version
		{
			get
			{
				return new System.Version(1, 0, 0);
			}
		}

		/// <summary>
		/// A fresh editor each call, starting with resolution 1.0 and minimum segment duration 5.0.
		/// </summary>
		public override Control CreateEditor()
		{
			return new CPAPReportPartEditor();
		}
	}
}
