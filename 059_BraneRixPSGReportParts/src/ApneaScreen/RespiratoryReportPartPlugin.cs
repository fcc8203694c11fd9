using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using System.Drawing;
using BraneRix.PSGReportParts.Properties;
using BraneRix.DetectorLibrary;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts.ApneaScreen
{
	/// <summary>
	/// Represents the plugin for the Respiratory Report Part (plug-in).
	/// </summary>
	public sealed class RespiratoryReportPartPlugin : ReportPartPlugin
	{
		#region ReportPart Overrides

		/// <summary>
		/// Gets the category that the plug-in will be placed into in the toolbox.
		/// </summary>
		public override string Category
		{
			get
			{
#pragma warning disable CS0618
				// The CS0618 suppression covers only this read, so obsolete-member warnings still
				// show for the rest of the file.
				return Strings.Report_ApneaScreenCategory;
#pragma warning restore CS0618
			}
		}

		/// <summary>
		/// Gets the thumbnail for the plug-in.
		/// </summary>
		public override Image Thumbnail
		{
			get
			{
				return Resources.ApneaScreenRespiratoryReport;
			}
		}


		/// <summary>
		/// Creates the report part object instance.
		/// </summary>
		/// <param name="workspace">The workspace to which this report part will belong.</param>
		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			// The workspace argument is not used, so every workspace gets an identical,
			// independent report part.
			return new RespiratoryReportPart();
		}

		/// <summary>
		/// Gets the unique identifier of the plugin.
		/// </summary>
		public override string ID
		{
			get
			{
				// This string is a fixed literal, not a localized resource, so it stays the same
				// across languages while Name may change.
				return "BraneRix.ReportPart.ApneaScreenRespiratory";
			}
		}

		/// <summary>
		/// Gets the name of the plugin (shown in the toolbox).
		/// </summary>
		public override string Name
		{
			get
			{
				return Strings.Report_ApneaScreenRespiratoryReport;
			}
		}

		/// <summary>
		/// Gets the version of the plugin. It is important to change this into your next version string when providing updates to this plugin dll.
		/// </summary>
		public override Version Version
		{
			get
			{
				return new Version(1, 0, 0);
			}
		}

		/// <summary>
		/// Creates the editor here. Return "null" for non-editable report parts.
		/// </summary>
		public override Control CreateEditor()
		{
			// Returning null marks this report part as having no editor.
			return null;
		}

		#endregion
	}
}
