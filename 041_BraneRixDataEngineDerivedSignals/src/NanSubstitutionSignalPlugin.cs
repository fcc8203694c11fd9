namespace BraneRix.DataEngine.DerivedSignals
{
	using System;
	using System.Windows.Forms;
	using Lorvitor.ApplicationModel;
	using Lorvitor.ComponentModel;
	using Lorvitor.DerivedSignals.CustomDerivedSignals;

	/// <summary>
	/// 常数替换(常数替代)信号插件
	/// </summary>
	public sealed class NanSubstitutionSignalPlugin : CustomDerivedSignalPlugin
	{
		/// <summary>
		/// Initializes a new instance of the NanSubstitutionSignalPlugin class.
		/// </summary>
		public NanSubstitutionSignalPlugin()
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
				// Its version is 1.0.0, while the other plugins here report 2.0.0.
				return new Version(1, 0, 0);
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
				// The ID comes from NanSubstitutionSignalProcessor.Guid, so plugin and processor
				// stay matched; changing either one alone breaks the pairing.
				return BraneRix.SignalProcessing.SignalProcessors.NanSubstitutionSignalProcessor.Guid;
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
				return BraneRixPluginStrings.NanSubstitutionSignal;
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
				// This is the only plugin here reported as Preprocessing; the counting and peak
				// plugins report DataAcquisition.
				return DeriveType.Preprocessing;
			}
		}

		/// <summary>
		/// Creates the signal.
		/// </summary>
		/// <returns>An ISignal.</returns>
		public override ISignal CreateSignal()
		{
			return new NanSubstitutionSignal();
		}

		/// <summary>
		/// Gets the category.
		/// </summary>
		/// <value>The category.</value>
		public override string Category
		{
			get
			{
				// Listed under the count category even though it substitutes values rather than
				// counting them, so it appears beside the point-count plugins.
				return BraneRixPluginStrings.Category_Count;
			}
		}

		/// <summary>
		/// Creates a control, which will be displayed in property grid when user select this plugin.
		/// </summary>
		/// <param name="workspace">Workspace to create edit control.</param>
		/// <returns>An edit control.</returns>
		public override Control CreateEditControl(PowerbandDescription[] powerbands)
		{
			// Uses its own NanSubstitutionEditor rather than the shared PointsEditor.
			return new UI.NanSubstitutionEditor();
		}
	}
}
