/// <summary>
/// Written from its callers: the accessor of the part's hidden strings (the magic text the reader
/// checks, the file extension, lead names, property keys). It decodes nothing: each key gives back a placeholder
/// made from the key alone, '#' and its low 24 bits in hex.
/// </summary>
internal static class StringResolver
{
    internal static string GetString(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
}
