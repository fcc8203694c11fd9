// Written from its callers, from SignalCanvas's calls: Color.ModifyBrightness as an extension, handing on to
// ColorHelper.
using System.Drawing;
using BraneRix.UI.Core;

namespace BraneRix.SignalSheets.Core
{
	internal static class ColorExtensions
	{
		public static Color ModifyBrightness(this Color color, double brightness) => ColorHelper.ModifyBrightness(color, brightness);
	}
}
