/*
 * Describes a report part plugin: fixed identity, name, category, version and thumbnail
 * properties, plus factory methods that return a new RodentSummary part and a new
 * RodentSummaryReportEditor control on each call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ResourceManagement;
using BraneRix.ComponentModel;
using BraneRix.ApplicationModel;
using BraneRix.UI.Forms;
using BraneRix.TordeRex.Properties;

namespace BraneRix.TordeRex
{
	public sealed class RodentSummaryPlugin : ReportPartPlugin
	{
		public RodentSummaryPlugin()
		{
		}
		public override string ID
		{
			get
			{
				// The ID is a constant GUID string, so every instance reports the same identity.
				return "B4C1FC30-0B3C-4c47-A244-74295EAC9C6F";
			}
		}
		public override string Name
		{
			get
			{
				return "Rodent Summary";
			}
		}
		public override string Category{
			get
			{
				return ReportPartsCategory.EVRALIX_BUGS_REPORTS;
			}
		}
		public override Version Version{
			get
			{
				return new Version(1, 0, 0);
			}
		}
		public override Image Thumbnail{
			get
			{
				return Resources.ReportParts;
			}
		}
		/// <summary>
		/// The workspace argument is not read here, so each call builds an independent part.
		/// </summary>
		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			return (new RodentSummary());
		}

		public override Control CreateEditor(){
			
			return new RodentSummaryReportEditor();
		}
	}
}
