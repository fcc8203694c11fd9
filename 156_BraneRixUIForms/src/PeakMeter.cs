using System.Windows.Forms;
using System.Timers;

namespace BraneRix.UI.Forms {
	/// <summary>
	/// Peak data structure to maintain PeakMeters data
	/// </summary>
	struct PeakMeterData {
		/// <summary>
		/// Value is current peak data (between 0 and 100)
		/// </summary>
		public int Value ;
		/// <summary>
		/// Falloff is the number of ticks before the peakmeter data starts to
		/// falloff if the value is not higher than the previous tick
		/// </summary>
		public int Falloff ;
		/// <summary>
		/// A gravity-like value to acccelerate the falloff of the peakmeter
		/// </summary>
		public int Speed ;
	};

	/// <summary>
	/// Draw the peak meters either Horizontally or Vertically
	/// </summary>
	public enum PeakMeterStyle {
		/// <summary>
		/// Zero, so this is the default style of an uninitialized field.
		/// </summary>
		PMS_Horizontal = 0 ,

		/// <summary>
		/// Implicitly 1.
		/// </summary>
		PMS_Vertical
	};
}
