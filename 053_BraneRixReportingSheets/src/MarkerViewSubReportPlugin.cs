/*
 * Registers the marker-view report part with the host. It supplies its category, thumbnail, name,
 * fixed ID and version, along with factories that return a new MarkerViewSubReportEditor for
 * configuration and a new MarkerViewSubReport for rendering.
 */
using System;
using System.Drawing;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.ReportingSheets
{
	public sealed class MarkerViewSubReportPlugin : ReportPartPlugin {
		public override string Category {
            get { return CommonStrings.Strings.GraphsCategory; }
		}

		public override Image Thumbnail {
            get { return Properties.Resources.MarkerView; }
		}

		public override System.Windows.Forms.Control CreateEditor() {
			return new MarkerViewSubReportEditor();
		}

        /// <summary>
        /// The workspace is not handed on; the report reaches it later through its Context.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace) {
			return new MarkerViewSubReport();
		}

		public override string ID {
            get { return "BraneRix.ReportPart.MarkerView"; }
		}

		public override string Name {
            get { return CommonStrings.Strings.MarkerViewName; }
		}

		public override Version Version {
			get {
				return new Version( 1, 0, 0 );
			}
		}
	}
}
