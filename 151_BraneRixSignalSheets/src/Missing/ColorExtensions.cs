// Written for this build (in no part), from SignalCanvas's calls: Color.ModifyBrightness as an extension, handing on to
// 155's ColorHelper.
using System.Drawing;
using BraneRix.UI.Core;

namespace BraneRix.SignalSheets.Core
{
	internal static class ColorExtensions
	{
		public static Color ModifyBrightness(this Color color, double brightness) => ColorHelper.ModifyBrightness(color, brightness);
	}
}
