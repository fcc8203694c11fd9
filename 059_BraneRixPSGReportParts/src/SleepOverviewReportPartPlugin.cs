/*
 * Registers a sleep-category report part with the report engine, supplying its identifier, display
 * name, thumbnail and version, and creating a new part on request without an editor control.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.ReportEngine;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts
{
	public sealed class SleepOverviewReportPartPlugin : ReportPartPlugin
	{
		public override string Category
		{
            get { return Strings.CategorySleep; }
		}

        public override System.Drawing.Image Thumbnail
		{
			get { return Properties.Resources.SleepOverview1; }
		}

		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			// Ignores the workspace argument and returns a new part on every call.
			return new SleepOverviewReportPart();
		}

		public override string ID
		{
			get { return "BraneRix.ReportPart.LorvitorSleepOverview"; }
		}

		public override string Name
		{
            get { return Properties.Resources.SleepOverview; }
		}

		public override Version Version
		{
			get { return new Version(1,0,0); }
		}

		public override System.Windows.Forms.Control CreateEditor()
		{
			// Returns null, so no editor control is offered.
			return null;
		}
	}
}
