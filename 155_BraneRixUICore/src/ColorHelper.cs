/*
 * Static helpers for System.Drawing.Color: opacity/alpha conversion, opacity changes that keep two
 * colors' relative transparency, HSL tweaks, and gamma-correct blending. Every HSL tweak converts
 * with RGB_to_HSL, edits one component of an HSL object, whose setters clamp to 0–1, and converts
 * back with HSL_to_RGB. The result is therefore fully opaque and the input's alpha is dropped.
 */
using System;
using System.Drawing;

namespace BraneRix.UI.Core
{
    public class ColorHelper
    {
        /// <summary>
        /// Alpha is ignored. Both sides are rebuilt with alpha 255 through FromArgb, so a named
        /// color also equals an unnamed one with the same RGB.
        /// </summary>
        public static bool EqualRGB(Color color1, Color color2)
        {
            return OpaqueColor(color1) == OpaqueColor(color2);
        }

        public static float GetOpacity(Color c)
        {
            // A linear map of alpha to 0–1; for example, A = 51 gives 0.2.
            return (float)c.A / 255.0F;
        }

        /// <summary>
        /// The opacity of the more opaque of the two colors; the paired SetOpacity compares against
        /// this value and scales from it.
        /// </summary>
        public static float GetOpacity(Color color1, Color color2)
        {
            if (color1.A <= color2.A)
                return GetOpacity(color2);
            else
                return GetOpacity(color1);
        }

        private static Random random = new Random(System.Environment.TickCount);

        public static Color RandomColor
        {
            get
            {
                // Each channel is NextDouble() * 255 truncated, so it ranges 0–254; alpha is 255.
                return Color.FromArgb((int)(random.NextDouble() * 255.0), (int)(random.NextDouble() * 255.0), (int)(random.NextDouble() * 255.0));
            }
        }

        private static int OpacityToAlpha(float opacity)
        {
            // Rounds to the nearest alpha and clamps. For example, 0.5 gives 127.5 + 0.5 = 128,
            // and -0.1 gives -25, which clamps to 0.
            int alpha = (int)(opacity * 255.0F + 0.5);
            if (alpha < 0)
                alpha = 0;
            else if (alpha > 255)
                alpha = 255;
            return alpha;
        }

        public static Color OpaqueColor(Color c)
        {
            return Color.FromArgb(255, c);
        }

        public static bool SetOpacity(ref Color color1, ref Color color2, float opacity)
        {
            // An exact float comparison with the current higher opacity; if it already matches,
            // nothing changes and the method returns false.
            if (opacity == GetOpacity(color1, color2))
                return false;
            if (color1.A == color2.A)
            {
                SetOpacity(ref color1, opacity);
                SetOpacity(ref color2, opacity);
            }
            else if (color1.A > color2.A)
            {
                // The more opaque color gets the target and the other is scaled by the same ratio,
                // so their relative opacity holds. For example, alphas 255 and 128 with target 0.5
                // become 128 and 64. The divisor cannot be zero because this alpha is strictly
                // larger.
                float opacity1 = GetOpacity(color1);
                SetOpacity(ref color2, GetOpacity(color2) * (opacity / opacity1));
                SetOpacity(ref color1, opacity);
            }
            else
            {
                float opacity2 = GetOpacity(color2);
                SetOpacity(ref color1, GetOpacity(color1) * (opacity / opacity2));
                SetOpacity(ref color2, opacity);
            }
            return true;
        }

        public static bool SetOpacity(ref Color color, float opacity)
        {
            // Only the alpha changes, since FromArgb(alpha, color) keeps the RGB; false means the
            // rounded alpha was already in place.
            int alpha = OpacityToAlpha(opacity);
            if (color.A == alpha)
                return false;
            color = Color.FromArgb(alpha, color);
            return true;
        }

        public static Color SetBrightness(Color c, double brightness) // 0 - 1.0
        {
            HSL h = RGB_to_HSL(c);
            h.L = brightness;
            return HSL_to_RGB(h);
        }

        public static Color ModifyBrightness(Color c, double brightness) //just applies a scalar to it
        {
            HSL h = RGB_to_HSL(c);
            // For example, LimeGreen has L = 0.5, so a factor of 0.1 gives L = 0.05, a near-black
            // green; a product above 1 clamps to white.
            h.L = h.L * brightness;
            return HSL_to_RGB(h);
        }

        public static Color SetSaturation(Color c, double Saturation) // 0 - 1.0
        {
            HSL h = RGB_to_HSL(c);
            h.S = Saturation;
            return HSL_to_RGB(h);
        }

        public static Color ModifySaturation(Color c, double Saturation) //just applies a scalar to it
        {
            HSL h = RGB_to_HSL(c);
            h.S = h.S * Saturation;
            return HSL_to_RGB(h);
        }

        public static Color SetHue(Color c, double Hue) // 0 - 1.0
        {
            HSL h = RGB_to_HSL(c);
            h.H = Hue;
            return HSL_to_RGB(h);
        }

        public static Color ModifyHue(Color c, double Hue) //just applies a scalar to it
        {
            HSL h = RGB_to_HSL(c);
            // Scaling does not wrap around the hue wheel, because the product is clamped to 0–1.
            h.H = h.H * Hue;
            return HSL_to_RGB(h);
        }

        public static Color HSL_to_RGB(HSL hsl)
        {
            //inputs are:
            //hue as a proportion of 1 (i.e. H/360), 
            //luminance as a proportion of 1 (i.e. L/100), 
            //and saturation as a proportion of 1 (i.e. S/100).
            //outputs are:
            //red, green, and blue, as three numbers from 0 to 255.

            double r = 0;
            double g = 0;
            double b = 0;

            if (hsl.L == 0)
            {
                r = g = b = 0;
            }
            else
            {
                if (hsl.S == 0)
                {
                    r = g = b = hsl.L;
                }
                else
                {
                    double temp1, temp2;
                    double[] temp3;
                    temp3 = new double[3];

                    // temp2 and temp1 are the upper and lower channel levels; every channel ends
                    // between them.
                    temp2 = ((hsl.L <= 0.5) ? (hsl.L * (1.0 + hsl.S)) : ((hsl.L + hsl.S) - (hsl.L * hsl.S)));
                    temp1 = 2.0 * hsl.L - temp2;

                    int h = 0;

                    // Red, green and blue sample the hue a third apart (+1/3, 0, -1/3), wrapped
                    // back into 0–1.
                    temp3[0] = hsl.H + 1.0 / 3.0;
                    temp3[1] = hsl.H;
                    temp3[2] = hsl.H - 1.0 / 3.0;

                    for (h = 0; h < 3; h++)
                    {
                        if (temp3[h] < 0)
                        {
                            temp3[h] = temp3[h] + 1.0;
                        }
                        if (temp3[h] > 1)
                        {
                            temp3[h] = temp3[h] - 1.0;
                        }

                        // A piecewise ramp: it rises from temp1 to temp2 in the first sixth, stays
                        // at temp2 to one half, falls to temp1 by two thirds, then stays at temp1.
                        // For example, H = 0, S = 1, L = 0.5 gives temp2 = 1, temp1 = 0 and (255,
                        // 0, 0).
                        if ((6.0 * temp3[h]) < 1.0)
                        {
                            temp3[h] = temp1 + (temp2 - temp1) * temp3[h] * 6;
                        }
                        else if ((2.0 * temp3[h]) < 1.0)
                        {
                            temp3[h] = temp2;
                        }
                        else if ((3.0 * temp3[h]) < 2)
                        {
                            temp3[h] = (temp1 + (temp2 - temp1) * ((2.0 / 3.0) - temp3[h]) * 6.0);
                        }
                        else
                        {
                            temp3[h] = temp1;
                        }
                    }
                    r = temp3[0];
                    g = temp3[1];
                    b = temp3[2];
                }
            }

            // Channels are truncated, not rounded.
            return Color.FromArgb((int)(255 * r), (int)(255 * g), (int)(255 * b));
        }

        public static HSL RGB_to_HSL(Color c)
        {
            HSL h = new HSL();
            // GetHue returns degrees, so it is divided by 360 to fit HSL's 0–1 range.
            h.H = c.GetHue() / 360.0;
            h.L = c.GetBrightness();
            h.S = c.GetSaturation();
            return h;
        }

        ///<summary>
        /// Combines 2 colors into one based on their alpha values.  Used for modifying the theme
        ///</summary>
        public static Color ColorCombine(Color color1, Color color2)
        {
            // The result is opaque; color2's alpha only sets the weight, so A = 0 gives color1's
            // RGB and A = 255 gives color2's.
            double opacity = color2.A / 255.0;
            return Color.FromArgb(
                GammaCombine(color1.R,
                    color2.R, opacity),
                GammaCombine(color1.G,
                    color2.G, opacity),
                GammaCombine(color1.B,
                    color2.B, opacity));
        }

        ///<summary>
        /// Combines 2 colors based on the specified opacity.  Used for modifying theme.
        ///</summary>
        public static Color ColorCombine(Color color1, Color color2, double opacity)
        {
            if (opacity < 0)
                opacity = 0;
            else if (opacity > 1) opacity = 1;
            return Color.FromArgb(
                GammaCombine(color1.R,
                    color2.R, opacity),
                GammaCombine(color1.G,
                    color2.G, opacity),
                GammaCombine(color1.B,
                    color2.B, opacity));
        }

        private static int GammaCombine(int v1, int v2, double a)
        {
            double d1 = v1 / (double)255; // 0 - 1
            double d2 = v2 / (double)255; // 0 - 1

            const double gamma = 2.2;

            // Mixes in linear light: each channel is raised to 2.2, weighted by a, raised back to
            // 1/2.2 and rounded. For example, black and white at a = 0.5 give 0.5^(1/2.2) ≈ 0.73,
            // which is 186 rather than 128.
            int blend = (int)(255 * Math.Pow(
                Math.Pow(d1, gamma) * (1 - a) + Math.Pow(d2, gamma) * a
                , 1 / gamma) + 0.5);
            if (blend > 255)
                return 255;
            return blend;
        }

    }
}
