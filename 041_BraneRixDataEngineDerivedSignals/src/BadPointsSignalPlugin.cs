namespace BraneRix.DataEngine.DerivedSignals
{
	using System;
	using System.Windows.Forms;
	using Lorvitor.ApplicationModel;
	using Lorvitor.ComponentModel;
	using Lorvitor.DerivedSignals.CustomDerivedSignals;

	/// <summary>
	/// 坏点信号插件
	/// </summary>
	public sealed class BadPointsSignalPlugin : CustomDerivedSignalPlugin
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BadPointsSignalPlugin"/> class.
		/// </summary>
		public BadPointsSignalPlugin()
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
				// The ID is taken from the matching signal processor's Guid rather than kept here,
				// so the plugin and its processor always carry the same identity; changing either
				// one alone would break the link between them.
				return BraneRix.SignalProcessing.SignalProcessors.BadPointsSignalProcessor.Guid;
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
				return BraneRixPluginStrings.BadPointsSignal;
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
				// Reported as a data acquisition stage, the same as the other point-count plugins,
				// unlike NaN substitution, which is preprocessing.
				return DeriveType.DataAcquisition;
			}
		}

		/// <summary>
		/// Creates the signal.
		/// </summary>
		/// <returns>An ISignal.</returns>
		public override ISignal CreateSignal()
		{
			// Each call returns a new BadPointsSignal, so every caller gets its own instance and
			// no state is shared between signals.
			return new BadPointsSignal();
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
			// The same PointsEditor is shared with the good-points and total-points plugins, so a
			// change to that editor affects all three count signals.
			return new UI.PointsEditor();
		}
	}
}
