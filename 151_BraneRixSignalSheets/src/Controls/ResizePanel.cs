using System.Windows.Forms;

namespace BraneRix.SignalSheets.Controls
{
	/// <summary>
	/// Represents the resize panel.
	/// </summary>
	internal class ResizePanel : Panel
	{
		/// <summary>
		///  Initializes a new instance of the <see cref="ResizePanel"/>
		/// </summary>
		public ResizePanel()
		{
			// Redraws the whole panel on every resize and double-buffers it so resizing does not
			// flicker.
			SetStyle(ControlStyles.ResizeRedraw, true);
			DoubleBuffered = true;
		}
	}
}
