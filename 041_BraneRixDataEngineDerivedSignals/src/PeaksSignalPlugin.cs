namespace BraneRix.DataEngine.DerivedSignals
{
	using System;
	using System.Windows.Forms;
	using Lorvitor.ApplicationModel;
	using Lorvitor.ComponentModel;
	using Lorvitor.DerivedSignals.CustomDerivedSignals;

	/// <summary>
	/// 峰信号插件
	/// </summary>
	public sealed class PeaksSignalPlugin : CustomDerivedSignalPlugin
	{
		/// <summary>
		/// Initializes a new instance of the PeaksSignalPlugin class.
		/// </summary>
		public PeaksSignalPlugin()
		{
		}

		/// <summary>
		/// Gets the version.
		/// </summary>
		/// <value>The version.</value>
		public override Version Version
		{
			get
			{
				return new Version(2, 0, 0);
			}
		}

		/// <summary>
		/// Gets the unique ID, which is used to programmatically identify the plugin.
		/// </summary>
		/// <value>The ID.</value>
		public override string ID
		{
			get
			{
				// The ID comes from PeaksSignalProcessor.Guid, so plugin and processor are
				// identified by the same value; changing either one alone breaks the pairing.
				return BraneRix.SignalProcessing.SignalProcessors.PeaksSignalProcessor.Guid;
			}
		}

		/// <summary>
		/// Gets the name to be displayed to user, which is a readable string.
		/// </summary>
		/// <value>The name.</value>
		/// <remarks>
		/// For internationalization it can return the localized string.
		/// </remarks>
		public override string Name
		{
			get
			{
				return BraneRixPluginStrings.PeaksSignal;
			}
		}

		/// <summary>
		/// Gets the derived signal's type of the plugin.
		/// </summary>
		/// <value>The derived signal's type.</value>
		public override DeriveType DerivedType
		{
			get
			{
				return DeriveType.DataAcquisition;
			}
		}

		/// <summary>
		/// Creates the signal.
		/// </summary>
		/// <returns>An ISignal.</returns>
		public override ISignal CreateSignal()
		{
			// Each call returns a new PeaksSignal, so signals made here share no state.
			return new PeaksSignal();
		}

		/// <summary>
		/// Gets the category.
		/// </summary>
		/// <value>The category.</value>
		public override string Category
		{
			get
			{
				// Peaks are listed under the height category, unlike the point-count plugins,
				// which use the count category.
				return BraneRixPluginStrings.Category_Height;
			}
		}

		/// <summary>
		/// Creates a control, which will be displayed in property grid when user select this plugin.
		/// </summary>
		/// <param name="workspace">Workspace to create edit control.</param>
		/// <returns>An edit control.</returns>
		public override Control CreateEditControl(PowerbandDescription[] powerbands)
		{
			// Uses its own PeaksEditor rather than the shared PointsEditor.
			return new UI.PeaksEditor();
		}
	}
}
