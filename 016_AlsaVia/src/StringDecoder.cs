/// <summary>
/// The accessor of the part's hidden strings (its plugins' device ids and callback names and the image resources'
/// names call it). It decodes nothing: each key gives back a placeholder made from the key alone.
/// </summary>
internal static class StringDecoder
{
    internal static string GetString(int key)
    {
        return "#" + key;
    }
}
