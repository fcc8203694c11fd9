/*
 * Exposes the pulse oximetry report part to the host's plugin system. Fixed metadata (category,
 * thumbnail, identifier, display name and version) comes from localized strings, resources and
 * literals. CreateReportPart and CreateEditor act as factories that return a new report part or
 * editor control on every call.
 */
using System.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using BraneRix.PSGReportParts.Properties;

namespace BraneRix.PSGReportParts
{
	public sealed class PulseOximetryPartPlugin : ReportPartPlugin
	{
		#region IReportPartPlugin implementation

		public override string Category { get { return Strings.Report_PulseOximetryCategory; } }

		public override Image Thumbnail { get { return Resources.LorvitorPulseOximetry; } }

		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			return new PulseOximetryReportPart();
		}

		#endregion IReportPartPlugin implementation

		#region IPluginComponent implementation

		public override string ID { get { return "BraneRix.ReportPart.LorvitorPulseOximetry"; } }

		public override string Name { get { return Strings.Report_PulseOximetryName; } }

		/// <summary>
		/// A new Version object of 1.0.0 is built on each read.
		/// </summary>
		public override System.Version Version { get { return new System.Version(1, 0, 0); } }

		#endregion IPluginComponent implementation

		#region IComponentEditorProvider implementation

		public override System.Windows.Forms.Control CreateEditor()
		{
			return new PulseOximetryReportPartEditor();
		}

		#endregion IComponentEditorProvider implementation
	}
}
