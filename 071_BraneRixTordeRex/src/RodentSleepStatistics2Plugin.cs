/*
 * Describes a report part plugin for sleep statistics: a fixed ID string, version 1.0.0, a
 * thumbnail from resources, and a localized name and category. The host calls CreateReportPart to
 * build each part.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.ReportEngine;

namespace BraneRix.TordeRex
{
	public sealed class RodentSleepStatistics2Plugin : ReportPartPlugin
	{
		public RodentSleepStatistics2Plugin()
		{
		}

		public override Image Thumbnail
		{
			get
			{
				return Resources.SleepStatistics2;
			}
		}

		/// <summary>
		/// The workspace argument goes unused, and each call returns a new, unconfigured part.
		/// </summary>
		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			return new RodentSleepStatistics2();
		}

		public override string ID
		{
			get
			{
				return "916bce70-8a53-11de-be02-005056c00008";
			}
		}

		public override string Name
		{
			get
			{
				return Localization.localStrings.RSS2EpochSummaryStrings();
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
		/// Returning null gives this part no editor control.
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
