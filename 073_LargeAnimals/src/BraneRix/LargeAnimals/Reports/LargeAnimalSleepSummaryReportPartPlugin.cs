/*
 * Exposes the sleep summary report part to the host as a plugin, pairing resource-based category
 * and thumbnail with fixed name, ID and version, and a factory that builds the report part.
 */
namespace BraneRix.LargeAnimals.Reports {
	using System;
	using Lorvitor.ComponentModel;
	using Lorvitor.ApplicationModel;
	using ReportFormat = BraneRix.ComponentModel.ReportFormat;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;

	public sealed class LargeAnimalSleepSummaryReportPartPlugin : ReportPartPlugin {

		public LargeAnimalSleepSummaryReportPartPlugin() {}

		#region IReportPartPlugin Members

		public override string Category {
			get { return StringResources.GetTitleText(); }
		}

		public override Image Thumbnail {
			get {
				return ImageResources.GetOverlayBitmap();
			}
		}

		/// <summary>
		/// The workspace argument goes unused, and each call returns a new report part instance.
		/// </summary>
		public override IReportPart CreateReportPart(IWorkspace workspace) {
			return new LargeAnimalSleepSummaryReportPart();
		}

		#endregion

		#region IPlugin Members

		public override string ID
		{
			get
			{
				return "07AA6DA8-6CE5-4405-8819-59EFC070D77A";
			}
		}

		public override string Name {
			get { return "Sleep Summary Report"; }
		}

		public override Version Version {
			get { return new Version(1, 0, 0); }
		}

		/// <summary>
		/// Returns null, so no editor control is provided.
		/// </summary>
		public override Control CreateEditor(){
			return null;
		}
		#endregion
	}
}
