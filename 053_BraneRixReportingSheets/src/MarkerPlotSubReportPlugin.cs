/*
 * Registers the marker plot report part under the graphs category, with a thumbnail, a fixed ID, a
 * translated name and a version. It creates a fresh MarkerPlotSubReport for each request and
 * supplies the editor control that edits the part's filter settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
	public sealed class MarkerPlotSubReportPlugin : ReportPartPlugin
	{
		#region Overriden properties

		public override string Category
		{
			get { return Strings.GraphsCategory; }
		}

		public override Image Thumbnail
		{
			get { return Properties.Resources.MarkerPlot; }
		}

		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			// The workspace argument is ignored, and the part later reads everything it needs
			// through its Context.
			return new MarkerPlotSubReport();
		}

		public override string ID
		{
			get { return "BraneRix.ReportPart.MarkerPlot"; }
		}
		
		public override string Name
		{
			get { return Strings.MarkerPlotName; }
		}
		
		public override Version Version
		{
			get { return new Version(1, 0, 0); }
		}

		#endregion

		#region ReportPartPlugin methods

		public override Control CreateEditor()
		{
			return new MarkerPlotSubReportEditor();
		}

		#endregion
	}
}
