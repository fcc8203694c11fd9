/// <summary>
/// Accessor of the strings that this part hides (written from its callers). It decodes
/// nothing: each key gives back a placeholder made from the key alone, the same key the same placeholder.
/// </summary>
internal static class StringResolver
{
    internal static string GetString(int key)
    {
        return "#" + (key & 0xFFFFFF).ToString("X6");
    }
}
