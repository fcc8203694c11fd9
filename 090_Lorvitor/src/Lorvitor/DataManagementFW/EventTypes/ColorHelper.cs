/*
 * Static color utilities: random opaque colors, alpha handling on pairs of colors, HSL-based
 * adjustments and gamma-corrected blending. Each HSL filter method converts with RGB_to_HSL,
 * changes one component and rebuilds the color with HSL_to_RGB, so its result is opaque whatever
 * the input alpha was. The alpha helpers work on 0–1 floats, which ToAlpha rounds and clamps back
 * to a byte. ChangeAlphaMax and SetAlpha take colors by ref and return whether they changed
 * anything.
 */
#region

using System;
using System.Drawing;

#endregion

namespace Lorvitor.DataManagementFW.EventTypes
{
	public class ColorHelper
	{
		/// <summary>
		/// Seeded from the tick count and shared by every read of RandomColor.
		/// </summary>
		private static readonly Random _randomColors = new Random(Environment.TickCount);

		public static Color RandomColor
		{
			get
			{
				// NextDouble is always below 1, so each truncated channel lands in 0–254. Alpha
				// stays at 255.
				return Color.FromArgb((int) (_randomColors.NextDouble()*(double) byte.MaxValue),
									  (int) (_randomColors.NextDouble()*(double) byte.MaxValue),
									  (int) (_randomColors.NextDouble()*(double) byte.MaxValue));
			}
		}

		#region Private methods

		internal static bool IsSameRgbValue(Color c, Color p)
		{
			// Both colors are forced to alpha 255 first, so only R, G and B are compared.
			return SetOpaque(c) == SetOpaque(p);
		}

		internal static float GetAlpha(Color c)
		{
			return (float) c.A/byte.MaxValue;
		}

		internal static float GetAlphaMax(Color c, Color p)
		{
			// Returns the larger of the two alphas as a 0–1 fraction. On a tie it returns p's
			// alpha, which is the same value.
			if(c.A <= p.A)
			{
				return GetAlpha(p);
			}
			
			return GetAlpha(c);
		}

		private static int ToAlpha(float a)
		{
			// Rounds to the nearest byte and clamps, e.g. 0.5 gives 128, 1.2 gives 255 and -0.1
			// gives 0.
			var i = (int) (a*byte.MaxValue + 0.5);
			if(i < 0)
			{
				i = 0;
			}
			else if(i > byte.MaxValue)
			{
				i = byte.MaxValue;
			}
			return i;
		}

		internal static Color SetOpaque(Color c)
		{
			return Color.FromArgb(byte.MaxValue, c);
		}

		internal static bool ChangeAlphaMax(ref Color c, ref Color p, float a)
		{
			// Nothing changes when a already equals the larger alpha; the floats are compared
			// exactly.
			if(a == GetAlphaMax(c, p))
			{
				return false;
			}

			if(c.A == p.A)
			{
				SetAlpha(ref c, a);
				SetAlpha(ref p, a);
			}
			else if(c.A > p.A)
			{
				//find the multiplier b 
				// that sets p's alpha to 'a' by setting p.Alpha = p.Alpha*b
				//do the same thing to c (which has a larger original alpha).
				//do it again, and finally set c's alpha to 'a'.
				//this guarentees the following:
				//1. c+p stay in proportion.
				//2. c and p require the least amount of alpha modification to get an alpha of a.

				float ca = GetAlpha(c);
				// The lower alpha is scaled by the same ratio that takes c to a. For example,
				// c=0.8, p=0.4 and a=0.4 give p=0.2 and c=0.4, which keeps the 2:1 ratio.
				SetAlpha(ref p, GetAlpha(p)*(a/ca));
				SetAlpha(ref c, a);
			}
			else
			{
				float cp = GetAlpha(p);
				SetAlpha(ref c, GetAlpha(c)*(a/cp));
				SetAlpha(ref p, a);
			}
			return true;
		}

		internal static bool SetAlpha(ref Color c, float a)
		{
			var ai = ToAlpha(a);
			// The comparison happens after rounding, so a change that rounds to the current byte
			// returns false and leaves c untouched.
			if(c.A == ai)
			{
				return false;
			}
			
			c = Color.FromArgb(ai, c);
			return true;
		}

		#endregion

		#region Filter Methods

		public static Color SetBrightness(Color c, double brightness)
		{
			HSL hslColor = RGB_to_HSL(c);

			hslColor.L = brightness;

			return HSL_to_RGB(hslColor);
		}

		public static Color ModifyBrightness(Color c, double brightness)
		{
			HSL hslColor = RGB_to_HSL(c);

			hslColor.L = hslColor.L*brightness;

			return HSL_to_RGB(hslColor);
		}

		public static Color SetSaturation(Color c, double Saturation)
		{
			HSL hslColor = RGB_to_HSL(c);

			hslColor.S = Saturation;

			return HSL_to_RGB(hslColor);
		}

		public static Color ModifySaturation(Color c, double Saturation)
		{
			HSL hslColor = RGB_to_HSL(c);

			hslColor.S = hslColor.S*Saturation;

			return HSL_to_RGB(hslColor);
		}

		public static Color SetHue(Color c, double Hue)
		{
			HSL hslColor = RGB_to_HSL(c);

			hslColor.H = Hue;

			return HSL_to_RGB(hslColor);
		}

		public static Color ModifyHue(Color c, double Hue)
		{
			HSL hslColor = RGB_to_HSL(c);

			hslColor.H = hslColor.H*Hue;

			return HSL_to_RGB(hslColor);
		}

		#endregion

		#region Conversion Methods

		/// <summary>
		/// Expects H, S and L in 0–1. A channel that falls outside 0–255 after scaling makes
		/// Color.FromArgb throw. The returned color is always opaque.
		/// </summary>
		public static Color HSL_to_RGB(HSL hsl)
		{
			double r = 0, g = 0, b = 0;

			if(hsl.L == 0)
			{
				r = g = b = 0;
			}
			else
			{
				if(hsl.S == 0)
				{
					r = g = b = hsl.L;
				}
				else
				{
					// temp1 and temp2 bound the channel range, and each channel takes a value from
					// its own hue offset. Example with H=0, S=1, L=0.5: temp2=1 and temp1=0, and
					// the offsets 1/3, 0 and 2/3 give R=temp2, G=temp1 and B=temp1, which is
					// (255,0,0).
					var temp2 = hsl.L <= 0.5 ? hsl.L*(1.0 + hsl.S) : hsl.L + hsl.S - hsl.L*hsl.S;

					var temp1 = 2.0*hsl.L - temp2;

					double[] t3 = new[] {hsl.H + (1.0/3.0), hsl.H, hsl.H - (1.0/3.0)};
					var clr = new double[3] {0, 0, 0};


					for(var i = 0; i < 3; i++)
					{
						if(t3[i] < 0)
							t3[i] += 1.0;

						if(t3[i] > 1)
							t3[i] -= 1.0;

						if(6.0*t3[i] < 1.0)
							clr[i] = temp1 + (temp2 - temp1)*t3[i]*6.0;

						else if(2.0*t3[i] < 1.0)
							clr[i] = temp2;

						else if(3.0*t3[i] < 2.0)
							clr[i] = (temp1 + (temp2 - temp1)*((2.0/3.0) - t3[i])*6.0);

						else
							clr[i] = temp1;
					}

					r = clr[0];
					g = clr[1];
					b = clr[2];
				}
			}

			// Scaling to 0–255 truncates rather than rounds.
			return Color.FromArgb((int) (255*r), (int) (255*g), (int) (255*b));
		}

		public static HSL RGB_to_HSL(Color c)
		{
			var HSL = new HSL();

			HSL.H = c.GetHue()/360.0; // we store hue as 0-1 as opposed to 0-360 
			// GetBrightness and GetSaturation return the 0–1 HSL lightness and saturation. Alpha
			// is not carried over.
			HSL.L = c.GetBrightness();
			HSL.S = c.GetSaturation();


			return HSL;
		}

		#endregion

		#region Colors Combine Methods

		public static Color ColorCombine(Color color1, Color color2)
		{
			// The top color's own alpha is the mixing weight, and the result is opaque.
			double al = color2.A/255.0;
			return Color.FromArgb(Blend(color1.R, color2.R, al),
								  Blend(color1.G, color2.G, al),
								  Blend(color1.B, color2.B, al));
		}

		public static Color ColorCombine(Color color1, Color color2, double opacity)
		{
			if(opacity < 0)
				opacity = 0;
			else if(opacity > 1)
				opacity = 1;

			return Color.FromArgb(Blend(color1.R, color2.R, opacity),
								  Blend(color1.G, color2.G, opacity),
								  Blend(color1.B, color2.B, opacity));
		}

		/// <summary>
		/// Each channel is linearised with gamma 2.2, mixed by opacity, re-encoded and rounded.
		/// Example with cb=0, ct=255 and opacity 0.5: 0.5^(1/2.2)≈0.730, and 0.730×255+0.5 gives
		/// 186, not the linear 128.
		/// </summary>
		private static int Blend(int cb, int ct, double opacity)
		{
			const double invGamma = 2.2;

			double xb = cb/255.0;
			double xt = ct/255.0;

			var val = (int) (Math.Pow(Math.Pow(xb, invGamma)*(1 - opacity) + Math.Pow(xt, invGamma)*opacity,
									  1.0/invGamma)*255 + 0.5);
			if(val > 255)
				return 255;

			return val;
		}

		#endregion
	}
}
