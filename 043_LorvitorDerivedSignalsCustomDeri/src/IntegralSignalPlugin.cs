using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;	
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;

using System;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	/// <summary>
	/// Registers the per-epoch integral channel. Its display name reuses the integral label string.
	/// </summary>
	public sealed class IntegralSignalPlugin : CustomDerivedSignalPlugin
	{
		#region IPluginComponent Members

		/// <summary>
		/// The version.
		/// </summary>
		public override Version Version => new Version(2, 0, 0);

		/// <summary>
		/// The id.
		/// </summary>
		public override string ID => "BraneRix.IntegralSignal";

		/// <summary>
		/// The component name.
		/// </summary>
		public override string Name => Strings.IntegralLabel;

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
			return new IntegralSignal();
		}

		#endregion

		#region CustomizedDerivePlugin Members

		public override string Category => Strings.CategoryGeneral;

		/// <summary>
		/// The integral has no settings beyond the epoch length.
		/// </summary>
		public override System.Windows.Forms.Control CreateEditControl(PowerbandDescription[] powerbands)
		{
			return new GeneralEpochSignalEditor();
		}

		#endregion
	}
}
