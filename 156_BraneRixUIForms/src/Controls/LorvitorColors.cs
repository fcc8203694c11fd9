// Written for this build: LorvitorColors is in no part. Only the colours StartPageTab (156) asks for,
// taken from 085's Lorvitor.CommonStyles.Colors.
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
