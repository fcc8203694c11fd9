/*
 * Describes one report part to the host, giving its category, thumbnail, fixed identifier,
 * localized name and version, and builds a new part on each request without an editor control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.CommonStrings;
namespace BraneRix.PSGReportParts
{
	public sealed class BruxismAssociationPartPlugin : ReportPartPlugin
	{
		public override string Category
		{
			get
			{
				return Strings.Report_MovementPositionCategory;
			}
		}
		public override Image Thumbnail
		{
			get
			{
				return Properties.Resources.BruxismAssociation;
			}
		}
		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			// Each call returns a fresh part; the workspace argument is not used.
			return new BruxismAssociationReportPart();
		}
		public override string ID
		{
			get
			{
				// A constant identifier, unlike Name, which comes from localized strings.
				return "BraneRix.ReportPart.BruxismAssociation";
			}
		}
		public override string Name
		{
			get
			{
				return Strings.Report_BruxismAssociation;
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
			// Null means this part supplies no editor control.
			return null;
		}
	}
}
