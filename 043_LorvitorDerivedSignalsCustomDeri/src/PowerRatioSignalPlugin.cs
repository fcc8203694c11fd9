using System;
using System.ComponentModel;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;

using BraneRix.DataEngine.DerivedSignals;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	/// <summary>
	/// Registers the power-ratio channel with the plugin host. ID is the key that links saved
	/// signals to this plugin, so it must not change.
	/// </summary>
	public sealed class PowerRatioSignalPlugin : CustomDerivedSignalPlugin
	{
		#region IPluginComponent Members

		/// <summary>
		/// The version.
		/// </summary>
		public override Version Version => new Version(2, 0, 0);

		/// <summary>
		/// The id.
		/// </summary>
		public override string ID => "BraneRix.PowerRatio";

		/// <summary>
		/// The component name.
		/// </summary>
		public override string Name => Strings.PowerRatioPluginName;

		/// <summary>
		/// The signal type.
		/// </summary>
		public override DeriveType DerivedType => DeriveType.Frequency;

		#endregion

		#region ISignalDerivePlugin Members

		/// <summary>
		/// Creates the actual signal.
		/// </summary>
		/// <returns>
		/// The signal.
		/// </returns>
		public override ISignal CreateSignal()
		{
			return new PowerRatioSignal();
		}

		#endregion

		#region CustomizedDerivePlugin Members

		public override string Category => Strings.CategorySpectral;

		public override string Description => Strings.PowerRatioDescription;

		/// <summary>
		/// The editor receives the host's known power bands so the user can pick band limits from
		/// them.
		/// </summary>
		public override Control CreateEditControl(PowerbandDescription[] powerbands)
		{
			return new PowerRatioEditor(powerbands);
		}

		#endregion
	}
}
