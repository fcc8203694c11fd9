/*
 * Registers the marker bar view as a report part in the graphs category, supplying its thumbnail,
 * fixed id, translated name and version. It creates a new MarkerBarViewSubReport and a new
 * MarkerBarViewSubReportEditor on each request, so the two never share state; they exchange
 * settings only through the report's property bag.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Drawing;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
	public sealed class MarkerBarViewSubReportPlugin : ReportPartPlugin
	{
		#region IReportPresenterPlugin Members

		public override string Category {
			get {
				return Strings.GraphsCategory;
			}
		}

		public override Image Thumbnail {
			get {
				return Properties.Resources.MarkerBarView;
			}
		}

		public override IReportPart CreateReportPart(IWorkspace workspace) {
			return new MarkerBarViewSubReport();
		}

		#endregion

		#region IPlugin Members

		public override string ID {
			get {
				return "BraneRix.ReportPart.MarkerBarView";
			}
		}

		public override string Name {
			get {
				return Strings.MarkerBarViewName;
			}
		}

		public override Version Version {
			get {
				return new Version(1, 0, 0);
			}
		}

		#endregion

		public override System.Windows.Forms.Control CreateEditor() {
			return new MarkerBarViewSubReportEditor();
		}
	}
}
