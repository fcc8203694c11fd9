/// <summary>
/// Written from its caller: the accessor of the part's hidden strings (the TCom+ plugin's ID). It
/// decodes nothing: each key gives back a placeholder made from the key alone, '#' and its low 24 bits in hex.
/// </summary>
internal static class ResourceStringTable
{
    internal static string GetString(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
}
