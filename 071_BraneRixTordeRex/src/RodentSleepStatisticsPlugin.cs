/*
 * Describes the first sleep statistics report part plugin with its own ID, thumbnail and localized
 * name. It shares the category string with the second plugin, so both are grouped together.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.ReportEngine;

namespace BraneRix.TordeRex
{
	public sealed class RodentSleepStatisticsPlugin : ReportPartPlugin
	{
		public RodentSleepStatisticsPlugin()
		{
		}

		public override Image Thumbnail
		{
			get
			{
				return Resources.SleepStatistics;
			}
		}

		/// <summary>
		/// Each call builds a new RodentSleepStatistics without reading the workspace.
		/// </summary>
		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			return new RodentSleepStatistics();
		}

		/// <summary>
		/// This ID must stay distinct from the other plugin's ID.
		/// </summary>
		public override string ID
		{
			get
			{
				return "19e605e0-407b-11de-be02-005056c00008";
			}
		}

		public override string Name
		{
			get
			{
				return Localization.localStrings.RSSepochSummeryString();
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
		/// Null means no editor.
		/// </summary>
		public override Control CreateEditor()
		{
			return null;
		}

		public override string Category
		{
			get
			{
				return Localization.localStrings.RSSleepAnalysisString();
			}
		}
	}
}
