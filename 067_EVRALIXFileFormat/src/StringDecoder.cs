/// <summary>
/// Written from its callers: the accessor of the part's hidden strings (file patterns, header ids, error
/// texts, the resource names). It decodes nothing: each key gives back a placeholder made from the key alone, '#' and
/// its low 24 bits in hex.
/// </summary>
internal static partial class StringDecoder
{
    internal static string LookUpString(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
}
