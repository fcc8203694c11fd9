using System;

using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;

using BraneRix.DataEngine.DerivedSignals;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	/// <summary>
	/// Registers the per-epoch sum channel. ID must match SumSignal.GetSignalID.
	/// </summary>
	public sealed class SumSignalPlugin : CustomDerivedSignalPlugin
	{
		#region IPluginComponent Members

		/// <summary>
		/// The version.
		/// </summary>
		public override Version Version => new Version(2, 0, 0);

		/// <summary>
		/// The id.
		/// </summary>
		public override string ID => "BraneRix.SumSignal";

		/// <summary>
		/// The component name.
		/// </summary>
		public override string Name => Strings.SumPluginName;

		/// <summary>
		/// The signal type.
		/// </summary>
		public override DeriveType DerivedType => DeriveType.Slow;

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
			return new SumSignal();
		}

		#endregion

		#region CustomizedDerivePlugin Members

		public override string Category => Strings.CategoryStatistical;

		/// <summary>
		/// The sum has no settings beyond those of an epoch signal, so the shared epoch editor is
		/// used.
		/// </summary>
		public override System.Windows.Forms.Control CreateEditControl(PowerbandDescription[] powerbands)
		{
			return new GeneralEpochSignalEditor();
		}

		#endregion
	}
}
