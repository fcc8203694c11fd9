using System.Drawing;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// One power band of a power-band signal. Written from its callers
	/// (IAppSettings.Powerbands, IPowerbandDescriptions, the power-band bitmaps colouring by ForeColor).
	/// </summary>
	public partial class PowerbandDescription
	{
		public Color ForeColor { get; set; }
	}
}
