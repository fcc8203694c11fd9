namespace BraneRix.DataEngine.DerivedSignals
{
	using System;
	using System.Windows.Forms;
	using Lorvitor.ApplicationModel;
	using Lorvitor.ComponentModel;
	using Lorvitor.DerivedSignals.CustomDerivedSignals;

	/// <summary>
	/// 合格点数插件
	/// </summary>
	public sealed class GoodPointsSignalPlugin : CustomDerivedSignalPlugin
	{
		/// <summary>
		/// Initializes a new instance of the GoodPointsSignalPlugin class.
		/// </summary>
		public GoodPointsSignalPlugin()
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
				// The ID comes from GoodPointsSignalProcessor.Guid, so this plugin and that
				// processor are identified by the same value; changing either one alone breaks the
				// pairing.
				return BraneRix.SignalProcessing.SignalProcessors.GoodPointsSignalProcessor.Guid;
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
				return BraneRixPluginStrings.GoodPointsSignal;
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
				// Reported as a data acquisition stage, like the other point-count plugins.
				return DeriveType.DataAcquisition;
			}
		}

		/// <summary>
		/// Creates the signal.
		/// </summary>
		/// <returns>An ISignal.</returns>
		public override ISignal CreateSignal()
		{
			// A new GoodPointsSignal is created on every call, so signals made by this plugin
			// never share state.
			return new GoodPointsSignal();
		}

		/// <summary>
		/// Gets the category.
		/// </summary>
		/// <value>The category.</value>
		public override string Category
		{
			get
			{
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
			// PointsEditor is shared with the bad-points and total-points plugins, so a change to
			// that editor affects all three.
			return new UI.PointsEditor();
		}
	}
}
