using System;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;

using BraneRix.DataEngine.DerivedSignals;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	/// <summary>
	/// Registers the zero-crossing channel. ID must match ZeroCrossingsSignal.GetSignalID.
	/// </summary>
	public sealed class ZeroCrossingsSignalPlugin : CustomDerivedSignalPlugin
	{
		#region IPluginComponent Members

		/// <summary>
		/// The version.
		/// </summary>
		public override Version Version => new Version(2, 0, 0);

		/// <summary>
		/// The id.
		/// </summary>
		public override string ID => "BraneRix.ZeroCrossingsSignal";

		/// <summary>
		/// The component name.
		/// </summary>
		public override string Name => Strings.ZeroCrossingsName;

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
			return new ZeroCrossingsSignal();
		}

		#endregion

		#region CustomizedDerivePlugin Members

		public override string Category => Strings.CategoryStatistical;

		/// <summary>
		/// PerSecond is not offered by this editor, which is the shared epoch editor.
		/// </summary>
		public override Control CreateEditControl(PowerbandDescription[] powerbands)
		{
			return new GeneralEpochSignalEditor();
		}

		#endregion
	}
}
