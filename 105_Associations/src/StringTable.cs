/// <summary>
/// Written from its callers: the accessor of the part's hidden strings. It decodes nothing: each key gives back a
/// placeholder made from the key alone.
/// </summary>
internal static partial class StringTable
{
    internal static string GetString(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
}
