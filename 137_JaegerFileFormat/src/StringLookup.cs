/// <summary>
/// Written from its callers: the accessor of the part's hidden strings (the plugin's id and file type).
/// It decodes nothing: each key gives back a placeholder made from the key alone, '#' and its low 24 bits in hex.
/// </summary>
internal static class StringLookup
{
    internal static string GetString(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
}

/// <summary>
/// Written from its caller (the plugin's name): the part's resource text, in its plainest
/// form, its own name.
/// </summary>
internal static class ResourceText
{
    internal static string GetLocalizedString() => "GetLocalizedString";
}
