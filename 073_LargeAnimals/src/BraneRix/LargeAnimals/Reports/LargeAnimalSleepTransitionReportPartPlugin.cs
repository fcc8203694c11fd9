using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.LargeAnimals.Reports
{
	/// <summary>
	/// Declares the sleep state transition report section to the reporting tool.
	/// </summary>
	public sealed class LargeAnimalSleepTransitionReportPartPlugin : ReportPartPlugin
	{
		public LargeAnimalSleepTransitionReportPartPlugin()
			: base()
		{
		}

		#region ReportPartPlugin Overrides
		/// <summary>
		/// Returns report part plugin identifier
		/// </summary>
		public override string ID
		{
			get
			{
				// Fixed identifier for this plugin; it must stay unchanged across releases and
				// differ from every other plugin's ID.
				return "C1C6F0E7-3AF3-4a63-93A2-51E21387B68D";
			}
		}

		/// <summary>
		/// Returns report part plugin name
		/// </summary>
		public override string Name
		{
			get
			{
				return "Sleep State Transition Report";
			}
		}

		/// <summary>
		/// Returns report part plugin version
		/// </summary>
		public override Version Version
		{
			get
			{
				return new Version(1, 0, 0);
			}
		}

		/// <summary>
		/// Returns plugin category
		/// </summary>
		public override string Category
		{
			get
			{
				return StringResources.GetTitleText();
			}
		}

		public override Image Thumbnail
		{
			get
			{
				return ImageResources.GetHeaderBitmap();
			}
		}

		/// <summary>
		/// The workspace argument is ignored; each call returns a new, independent report part
		/// instance.
		/// </summary>
		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			return new LargeAnimalSleepTransitionReportPart();
		}

		/// <summary>
		/// Called to publish an editor included in this plugin; may return a null instance
		/// if no editor is available for this plugin
		/// </summary>
		public override Control CreateEditor()
		{
			// Returning null tells the host this plugin has no settings editor.
			return null;
		}
		#endregion
	}
}
