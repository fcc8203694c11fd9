/*
 * Describes the apnea-screen oximetry report part to the host through its category, thumbnail,
 * fixed ID, localized name and version, and builds a new report part whenever one is requested.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.PSGReportParts.Properties;
using BraneRix.UI.Forms;
using BraneRix.ParameterLibrary;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts.ApneaScreen
{
	public sealed class OximetryReportPartPlugin : ReportPartPlugin
	{
		public OximetryReportPartPlugin()
		{
		}

		#region public ComponentModel.IReportPartPlugin Members

		public override string Category
		{
			get { return Strings.Report_ApneaScreenCategory; }
		}

		public override System.Drawing.Image Thumbnail
		{
			get
			{
				return Resources.ApneaScreenOximetryReport;
			}
		}

		/// <summary>
		/// The workspace argument is not used, so each call returns a separate OximetryReportPart.
		/// </summary>
		public override IReportPart CreateReportPart( IWorkspace workspace )
		{
			return new OximetryReportPart();
		}

		public override string ID
		{
			get
			{
				// The ID is a constant literal, while Name comes from localized strings.
				return "BraneRix.ReportPart.ApneaScreenOximetry";
			}
		}

		public override string Name
		{
			get
			{
				return Strings.Report_ApneaScreenOximetryReport;
			}
		}

		public override Version Version
		{
			get
			{
				return new Version( 1, 0, 0 );
			}
		}

		/// <summary>
		/// Returns null, so this part supplies no editor control.
		/// </summary>
		public override Control CreateEditor()
		{
			return null;
		}
		#endregion
	}
}
