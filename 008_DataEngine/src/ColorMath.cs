/*
 * Static color helpers for alpha fractions, HSL edits and gamma-corrected blending. Each HSL edit
 * converts a Color to levels with ToHsl, changes one level and rebuilds the Color with FromHsl.
 * Both blend methods share BlendChannel, which mixes channels in a gamma 2.2 space. The rebuilt
 * and blended colors come back opaque, because they are made from red, green and blue only. The
 * only shared state is one Random seeded from the tick count, used by RandomColor.
 */
using System;
using System.Drawing;

/// <summary>
/// Helper functions for alpha handling, HSL adjustments and gamma corrected color blending.
/// </summary>
internal sealed class ColorMath
{
    private static Random random = new Random(Environment.TickCount);

    internal static bool AreVisuallyEqual(Color first, Color second)
    {
        return WithFullAlpha(first) == WithFullAlpha(second);
    }

    internal static float GetAlphaFraction(Color color)
    {
        return color.A / 255f;
    }

    internal static float GetHigherAlphaFraction(Color first, Color second)
    {
        if (first.A <= second.A)
            return GetAlphaFraction(second);

        return GetAlphaFraction(first);
    }

    public static Color RandomColor()
    {
        // NextDouble is below 1 and the cast truncates, so each channel falls in 0 to 254 and the
        // color is opaque.
        return Color.FromArgb((int)(random.NextDouble() * 255), (int)(random.NextDouble() * 255), (int)(random.NextDouble() * 255));
    }

    private static int ToAlphaByte(float fraction)
    {
        // Rounds to the nearest byte and clamps to 0..255; for example 0.5 gives 127.5 + 0.5,
        // which is 128.
        int value = (int)(fraction * 255f + 0.5);

        if (value < 0)
            value = 0;
        else if (value > 255)
            value = 255;

        return value;
    }

    internal static Color WithFullAlpha(Color color)
    {
        return Color.FromArgb(255, color);
    }

    /// <summary>
    /// Gives the more opaque color the requested alpha and scales the other by the same ratio,
    /// keeping their relative opacity. For example, A=255 and A=51 with alpha 0.5 give 128 and 0.2
    /// × 0.5 = 0.1, which becomes 26. It returns false without changes when alpha already equals
    /// the higher fraction.
    /// </summary>
    internal static bool SetCombinedAlpha(ref Color first, ref Color second, float alpha)
    {
        if (alpha == GetHigherAlphaFraction(first, second))
            return false;

        if (first.A == second.A)
        {
            TrySetAlpha(ref first, alpha);
            TrySetAlpha(ref second, alpha);
        }
        else if (first.A > second.A)
        {
            // first.A is larger than second.A here, so it is at least 1 and the division below is
            // never by zero.
            float firstAlpha = GetAlphaFraction(first);
            TrySetAlpha(ref second, GetAlphaFraction(second) * (alpha / firstAlpha));
            TrySetAlpha(ref first, alpha);
        }
        else
        {
            float secondAlpha = GetAlphaFraction(second);
            TrySetAlpha(ref first, GetAlphaFraction(first) * (alpha / secondAlpha));
            TrySetAlpha(ref second, alpha);
        }

        return true;
    }

    internal static bool TrySetAlpha(ref Color color, float alpha)
    {
        int alphaByte = ToAlphaByte(alpha);
        if (color.A == alphaByte)
            return false;

        color = Color.FromArgb(alphaByte, color);
        return true;
    }

    public static Color WithLightness(Color color, double lightness)
    {
        ClampedLevels hsl = ToHsl(color);
        hsl.SetThirdLevel(lightness);
        return FromHsl(hsl);
    }

    public static Color ScaleLightness(Color color, double factor)
    {
        ClampedLevels hsl = ToHsl(color);
        hsl.SetThirdLevel(hsl.GetThirdLevel() * factor);
        return FromHsl(hsl);
    }

    public static Color WithSaturation(Color color, double saturation)
    {
        ClampedLevels hsl = ToHsl(color);
        hsl.SetSecondLevel(saturation);
        return FromHsl(hsl);
    }

    public static Color ScaleSaturation(Color color, double factor)
    {
        ClampedLevels hsl = ToHsl(color);
        hsl.SetSecondLevel(hsl.GetSecondLevel() * factor);
        return FromHsl(hsl);
    }

    public static Color WithHue(Color color, double hue)
    {
        ClampedLevels hsl = ToHsl(color);
        hsl.SetFirstLevel(hue);
        return FromHsl(hsl);
    }

    public static Color ScaleHue(Color color, double factor)
    {
        ClampedLevels hsl = ToHsl(color);
        hsl.SetFirstLevel(hsl.GetFirstLevel() * factor);
        return FromHsl(hsl);
    }

    public static Color FromHsl(ClampedLevels hsl)
    {
        double red = 0;
        double green = 0;
        double blue = 0;

        // Lightness 0 gives black whatever the hue, and saturation 0 gives a gray equal to the
        // lightness.
        if (hsl.GetThirdLevel() == 0)
        {
            red = 0;
            green = 0;
            blue = 0;
        }
        else if (hsl.GetSecondLevel() == 0)
        {
            red = hsl.GetThirdLevel();
            green = hsl.GetThirdLevel();
            blue = hsl.GetThirdLevel();
        }
        else
        {
            // upper and lower bound each channel. The three hues are the hue shifted by +1/3, 0
            // and -1/3 for red, green and blue, then wrapped into 0..1. For example, hue 0,
            // saturation 1 and lightness 0.5 give upper 1 and lower 0. The red hue is then 1/3,
            // which falls in the flat upper band. Green at 0 and blue, wrapped to 2/3, both come
            // out as lower, giving (255, 0, 0).
            double upper = hsl.GetThirdLevel() <= 0.5
                ? hsl.GetThirdLevel() * (1 + hsl.GetSecondLevel())
                : hsl.GetThirdLevel() + hsl.GetSecondLevel() - hsl.GetThirdLevel() * hsl.GetSecondLevel();
            double lower = 2 * hsl.GetThirdLevel() - upper;

            double[] hues = new double[3];
            hues[0] = hsl.GetFirstLevel() + 1.0 / 3.0;
            hues[1] = hsl.GetFirstLevel();
            hues[2] = hsl.GetFirstLevel() - 1.0 / 3.0;

            double[] channels = new double[3];
            for (int i = 0; i < 3; i++)
            {
                if (hues[i] < 0)
                    hues[i]++;
                if (hues[i] > 1)
                    hues[i]--;

                if (6 * hues[i] < 1)
                    channels[i] = lower + (upper - lower) * hues[i] * 6;
                else if (2 * hues[i] < 1)
                    channels[i] = upper;
                else if (3 * hues[i] < 2)
                    channels[i] = lower + (upper - lower) * (2.0 / 3.0 - hues[i]) * 6;
                else
                    channels[i] = lower;
            }

            red = channels[0];
            green = channels[1];
            blue = channels[2];
        }

        // The cast truncates rather than rounds, so a channel of 0.999 becomes 254.
        return Color.FromArgb((int)(255 * red), (int)(255 * green), (int)(255 * blue));
    }

    public static ClampedLevels ToHsl(Color color)
    {
        ClampedLevels hsl = new ClampedLevels();
        // The hue is stored as a fraction of a full turn, not in degrees. That is why ScaleHue
        // multiplies this fraction.
        hsl.SetFirstLevel(color.GetHue() / 360d);
        hsl.SetThirdLevel(color.GetBrightness());
        hsl.SetSecondLevel(color.GetSaturation());
        return hsl;
    }

    public static Color BlendByAlpha(Color background, Color foreground)
    {
        // The foreground alpha is the blend weight, so A=0 keeps the background and A=255 gives
        // the foreground's channels.
        double amount = foreground.A / 255d;
        return Color.FromArgb(BlendChannel(background.R, foreground.R, amount),
            BlendChannel(background.G, foreground.G, amount),
            BlendChannel(background.B, foreground.B, amount));
    }

    public static Color BlendGammaCorrected(Color from, Color to, double amount)
    {
        if (amount < 0)
            amount = 0;
        else if (amount > 1)
            amount = 1;

        return Color.FromArgb(BlendChannel(from.R, to.R, amount),
            BlendChannel(from.G, to.G, amount),
            BlendChannel(from.B, to.B, amount));
    }

    private static int BlendChannel(int from, int to, double amount)
    {
        double fromLevel = from / 255d;
        double toLevel = to / 255d;
        double gamma = 2.2;

        // Each level is raised to 2.2, mixed linearly, then taken back with the 1/2.2 power and
        // rounded. For example, blending 0 and 255 at 0.5 gives 0.5^(1/2.2) ≈ 0.73, which is 186
        // rather than 128.
        int value = (int)(Math.Pow(Math.Pow(fromLevel, gamma) * (1 - amount) + Math.Pow(toLevel, gamma) * amount, 1 / gamma) * 255 + 0.5);
        if (value > 255)
            return 255;

        return value;
    }
}
