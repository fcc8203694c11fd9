using System;
using System.Drawing;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.LargeAnimals.Reports
{
	/// <summary>
	/// Plugin type used to provide instances of LargeAnimalSleepOverviewReportPart to the Report Part Manager.
	/// </summary>
	public sealed class LargeAnimalSleepOverviewReportPartPlugin : ReportPartPlugin
	{
		/// <summary>
		/// Constructs a new LargeAnimalSleepOverviewReportPartPlugin.
		/// </summary>
		public LargeAnimalSleepOverviewReportPartPlugin() : base()
		{
		}

		/// <summary>
		/// Gets the name of the category to which the report part provided by this plugin belongs.
		/// </summary>
		public override string Category
		{
			// The category text is the resource title text.
			get { return StringResources.GetTitleText(); }
		}

		/// <summary>
		/// Gets the image that represents the report part provided by this plugin.
		/// </summary>
		public override Image Thumbnail
		{
			get { return ImageResources.GetThumbnailBitmap(); }
		}

		/// <summary>
		/// Creates an instance of the associated report part.
		/// </summary>
		/// <param name="workspace">The workspace being session with.</param>
		/// <returns>The instance of the report part.</returns>
		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			// The workspace argument is not used; every call returns a new, unconfigured part
			// rather than a shared one.
			return new LargeAnimalSleepOverviewReportPart();
		}

		/// <summary>
		/// Gets a value uniquely identifying the report part provided by this plugin.
		/// </summary>
		public override string ID
		{
			// The identifier differs from Name in spacing and wording, so the two are not
			// interchangeable; changing either string changes a different value the report part
			// manager sees.
			get { return "LargeAnimal Sleep Overview Report"; }
		}

		/// <summary>
		/// Gets the name of the report part provided by this plugin.
		/// </summary>
		public override string Name
		{
			get { return "Large Animal Sleep Overview"; }
		}

		/// <summary>
		/// Gets the version of this plugin.
		/// </summary>
		public override Version Version
		{
			// A new Version object is built on each read, with the revision component left
			// undefined.
			get { return new Version(1, 0, 0); }
		}

		/// <summary>
		/// Returns any additional settings user interface element to be added to the Report Part Manager settings window
		/// </summary>
		/// <returns>A SettingsControl or null.</returns>
		public override System.Windows.Forms.Control CreateEditor()
		{
			// Null means no extra settings control is added to the settings window.
			return null;
		}
	}
}
