/*
 * Lets a WinRT number control show and read durations as plain numbers. Doubles are shown with at
 * most one decimal place, so 1.56 shows as "1.6" and 2.0 shows as "2".
 */
using Windows.Globalization.NumberFormatting;

namespace ConfigMiniUi.Helpers;

public class DurationNumberFormatter : INumberFormatter2, INumberParser
{
    public string FormatDouble(double value)
    {
        return $"{value:0.#}";
    }

    public string FormatInt(long value)
    {
        return $"{value}";
    }

    public string FormatUInt(ulong value)
    {
        return $"{value}";
    }

    /// <summary>
    /// Parsing uses the current culture, and any text the matching TryParse rejects gives null
    /// instead of throwing.
    /// </summary>
    public double? ParseDouble(string text)
    {
        return double.TryParse(text, out double minutes) ? minutes : null;
    }

    public long? ParseInt(string text)
    {
        return long.TryParse(text, out long minutes) ? minutes : null;
    }

    public ulong? ParseUInt(string text)
    {
        return ulong.TryParse(text, out ulong minutes) ? minutes : null;
    }
}
