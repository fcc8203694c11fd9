using System.Drawing;

namespace System.Drawing.PieChart
{
	public struct ColorUtil
	{

		public static readonly float BrightnessEnhancementFactor1 = 0.3F;
		public static readonly float BrightnessEnhancementFactor2 = 0.5F;

		/// <summary>
	    /// Creates a color which has the same hue, saturation and brightness properties
	    /// as given <see cref="color"/>, but with a correct lightness propertiy value,
	    /// as set in the given <see cref="correctionFactor"/>
	    /// </summary>
	    /// <param name="color">Source color</param>
	    /// <param name="correctionFactor">Negative: Makes the lightness darker.
	    /// Positive: Makes the lightness brighter.
	    /// 0: returns the same as <see cref="color"/>.</param>
	    public static Color CreateColorWithCorrectedLightness( Color color, float correctionFactor )
	    {
	      // Zero returns the input unchanged, alpha included.
	      if( correctionFactor == 0f ) return color;

	      float red = (float)color.R;
	      float green = (float)color.G;
	      float blue = (float)color.B;

	      if( correctionFactor < 0 )
	      {
	        // Negative indicates making color darker.
	        correctionFactor = 1f + correctionFactor;
	        // Scales toward black, e.g. -0.25 turns 200 into 150. The factor must stay within -1
	        // to 1, or a channel leaves 0 to 255 and FromArgb throws.
	        red *= correctionFactor;
	        green *= correctionFactor;
	        blue *= correctionFactor;

	      }
	      else
	      {
	        // Positive indicates making color brighter.
	        red = ( 255 - red ) * correctionFactor + red;
	        // Moves each channel toward 255 by the factor, e.g. 0.5 turns 100 into 177.5.
	        green = ( 255 - green ) * correctionFactor + green;
	        blue = ( 255 - blue ) * correctionFactor + blue;
	      }

	      // Casting truncates, so 177.5 becomes 177. Alpha is kept.
	      return Color.FromArgb( color.A, (int)red, (int)green, (int)blue );
	    }

	}
}
