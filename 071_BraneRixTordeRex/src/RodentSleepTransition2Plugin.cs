using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using static BraneRix.TordeRex.Strings;

namespace BraneRix.TordeRex
{
	/// <summary>
	/// Provides the developer API registration for the Sleep-Wake Transition Analysis Report.
	/// </summary>
	public sealed class RodentSleepTransition2Plugin : ReportPartPlugin
	{
		public RodentSleepTransition2Plugin()
		{
		}

		/// <summary>
		/// Gets the plugin thumbnail.
		/// </summary>
		/// <value>
		/// <see cref="Image"/> to display the plugin thumbnail
		/// </value>
		public override System.Drawing.Image Thumbnail
		{
			get
			{
				return Thumbnails.RodentSleepTransitionPlugin_2;
			}
		}

		/// <summary>
		/// Create a new report part using this plugin.
		/// </summary>
		public override IReportPart CreateReportPart (IWorkspace workspace)
		{
			// The workspace argument is not used; every call returns a new, independent report
			// part.
			return new RodentSleepTransition2();
		}

		/// <summary>
		/// Gets the plugin Id
		/// </summary>
		/// <value>
		/// Plugin Id
		/// </value>
		public override string ID
		{
			// The ID comes from LS with a key that differs from the other transition plugin, so
			// the two registrations stay distinct.
			get { return LS("Plugin_2"); }
		}

		/// <summary>
		/// Gets the plugin name.
		/// </summary>
		public override string Name
		{
			get
			{
				return Strings.RodentSleepTransitions2ReportPartPluginName;
			}
		}

		/// <summary>
		/// Gets the plugin version.
		/// </summary>
		/// <value>
		/// Plugin Version 1.0.0
		/// </value>
		public override Version Version
		{
			get
			{
				return new Version (1, 0, 0);
			}
		}

		/// <summary>
		/// Creates the editor.
		/// </summary>
		/// <returns>
		/// Null Object
		/// </returns>
		public override Control CreateEditor()
		{
			// Returning null means this report part offers no settings editor.
			return null;
		}

		/// <summary>
		/// Plugin Category
		/// </summary>
		public override string Category
		{
			get
			{
				// The category string is shared with the first transition plugin, so both appear
				// together in the catalogue.
				return Strings.RodentSleepTransitionReportPartPluginCategory;
			}
		}
	}
}
