using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;

using System;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	/// <summary>
	/// Registers the per-epoch mean channel. ID must stay stable for saved signals to be found
	/// again.
	/// </summary>
	public sealed class MeanSignalPlugin : CustomDerivedSignalPlugin
	{
		#region IPluginComponent Members

		/// <summary>
		/// The version.
		/// </summary>
		public override Version Version => new Version(2, 0, 0);

		/// <summary>
		/// The id.
		/// </summary>
		public override string ID => "BraneRix.MeanSignal";

		/// <summary>
		/// The component name.
		/// </summary>
		public override string Name => Strings.MeanName;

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
			return new MeanSignal();
		}

		#endregion

		#region CustomizedDerivePlugin Members

		public override string Category => Strings.CategoryStatistical;

		/// <summary>
		/// The mean needs only the epoch settings, so the shared epoch editor is returned.
		/// </summary>
		public override System.Windows.Forms.Control CreateEditControl(PowerbandDescription[] powerbands)
		{
			return new GeneralEpochSignalEditor();
		}

		#endregion
	}
}
