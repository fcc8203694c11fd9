// Written from its callers. Only the colours StartPageTab asks for,
// taken from the Lorvitor.CommonStyles.Colors.
using System.Drawing;
using Lorvitor.CommonStyles;

namespace BraneRix.UI.Forms.Controls
{
    public static class LorvitorColors
    {
        public static Color LorvitorBlue => Colors.LorvitorBlue.Primary;

        public static Color White => Color.White;

        public static Color LorvitorGray => Colors.Black.SixtyPercent;
    }
}
