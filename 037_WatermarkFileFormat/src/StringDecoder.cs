/// <summary>
/// Written from its callers: the accessor of the part's hidden strings (the export's filter names and a
/// descriptor key; the reader's file extensions and layout). It decodes nothing: each key gives back a placeholder made
/// from the key alone, '#' and its low 24 bits in hex.
/// </summary>
internal static class StringDecoder
{
    internal static string DecodeString(int key)
    {
        return "#" + (key & 0xFFFFFF).ToString("X6");
    }
}
