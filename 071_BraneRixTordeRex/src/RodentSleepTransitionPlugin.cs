using System;
using System.Windows.Forms;

using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;

namespace BraneRix.TordeRex
{
	/// <summary>
	/// Provides the developer API registration for the Sleep-Wake Transition Analysis Report.
	/// </summary>
	public sealed class RodentSleepTransitionPlugin : ReportPartPlugin
	{
		public RodentSleepTransitionPlugin()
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
				return Thumbnails.RodentSleepTransitionPlugin_1;
			}
		}

		/// <summary>
		/// Create a new report part using this plugin.
		/// </summary>
		public override ComponentModel.IReportPart CreateReportPart (IWorkspace workspace)
		{
			// The workspace argument is ignored; each call builds a fresh report part with no
			// shared state.
			return new RodentSleepTransition();
		}

		/// <summary>
		/// Gets the plugin Id
		/// </summary>
		/// <value>
		/// Plugin Id
		/// </value>
		public override string ID
		{
			// The key passed to LS must stay distinct from the second transition plugin's key, or
			// the two registrations would collide.
			get { return LS("Plugin_1"); }
		}

		/// <summary>
		/// Gets the plugin name.
		/// </summary>
		public override string Name
		{
			get
			{
				return Strings.RodentSleepTransitionReportPartPluginName;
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
			// No settings editor is offered, so null is returned.
			return null;
		}

		/// <summary>
		/// Plugin Category
		/// </summary>
		public override string Category
		{
			get
			{
				// Shares this category string with the second transition plugin so both are
				// grouped together.
				return Strings.RodentSleepTransitionReportPartPluginCategory;
			}
		}
	}
}
