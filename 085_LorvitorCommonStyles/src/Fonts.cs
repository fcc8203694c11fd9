/*
 * Supplies ready-made System.Drawing fonts grouped by family and weight. Each property builds a
 * new Font from a family name obtained through StringDecoder and a fixed size. The
 * MicrosoftSansSerif classes measure in points and the Tahoma classes in pixels.
 */
using System.Drawing;

namespace Lorvitor.CommonStyles
{
    public class Fonts
    {
        #region Font

        public static class MicrosoftSansSerif
        {
            public static class Bold
            {
                /// <summary>
                /// Sizes here are in GraphicsUnit.Point, so Px8 is 8.25 points, not 8 pixels. Every
                /// getter returns a new Font, which implements IDisposable and belongs to the
                /// caller.
                /// </summary>
                public static Font Px8 => new Font(StringDecoder.GetString(-1169683804), 8.25F, FontStyle.Bold, GraphicsUnit.Point);

                public static Font Px10 => new Font(StringDecoder.GetString(-1169683804), 10.25F, FontStyle.Bold, GraphicsUnit.Point);

                public static Font Px12 => new Font(StringDecoder.GetString(-1169683804), 12.25F, FontStyle.Bold, GraphicsUnit.Point);
            }

            /// <summary>
            /// Regular offers 8, 12 and 14 but no 10, while Bold offers 8, 10 and 12.
            /// </summary>
            public static class Regular
            {
                public static Font Px8 => new Font(StringDecoder.GetString(-1169683804), 8.25F, FontStyle.Regular, GraphicsUnit.Point);

                public static Font Px12 => new Font(StringDecoder.GetString(-1169683804), 12.25F, FontStyle.Regular, GraphicsUnit.Point);

                public static Font Px14 => new Font(StringDecoder.GetString(-1169683804), 14.25F, FontStyle.Regular, GraphicsUnit.Point);
            }
        }

        public static class Tahoma
        {
            public static class Bold
            {
                /// <summary>
                /// Tahoma sizes use GraphicsUnit.Pixel, so Px9 and Px12 are whole pixel sizes,
                /// while Px10 and Px14 add a quarter pixel (10.25 and 14.25).
                /// </summary>
                public static Font Px9 => new Font(StringDecoder.GetString(-1169683105), 9F, FontStyle.Bold, GraphicsUnit.Pixel);

                public static Font Px10 => new Font(StringDecoder.GetString(-1169683105), 10.25F, FontStyle.Bold, GraphicsUnit.Pixel);

                public static Font Px12 => new Font(StringDecoder.GetString(-1169683105), 12F, FontStyle.Bold, GraphicsUnit.Pixel);

                public static Font Px14 => new Font(StringDecoder.GetString(-1169683105), 14.25F, FontStyle.Bold, GraphicsUnit.Pixel);

                /// <summary>
                /// Tiny is the smallest Tahoma size, at 8 pixels.
                /// </summary>
                public static Font Tiny => new Font(StringDecoder.GetString(-1169683105), 8F, FontStyle.Bold, GraphicsUnit.Pixel);
            }

            public static class Regular
            {
                public static Font Px9 => new Font(StringDecoder.GetString(-1169683105), 9F, FontStyle.Regular, GraphicsUnit.Pixel);

                public static Font Px10 => new Font(StringDecoder.GetString(-1169683105), 10.25F, FontStyle.Regular, GraphicsUnit.Pixel);

                public static Font Px12 => new Font(StringDecoder.GetString(-1169683105), 12F, FontStyle.Regular, GraphicsUnit.Pixel);

                public static Font Px14 => new Font(StringDecoder.GetString(-1169683105), 14.25F, FontStyle.Regular, GraphicsUnit.Pixel);

                public static Font Tiny => new Font(StringDecoder.GetString(-1169683105), 8F, FontStyle.Regular, GraphicsUnit.Pixel);
            }
        }

        #endregion
    }
}
