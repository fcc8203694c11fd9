/// <summary>
/// Accessor of the hidden strings (colour values, font names; the licence texts through
/// ResolveString). It decodes nothing: each key gives back a placeholder made from the key alone,
/// the same key the same placeholder, written as an HTML colour so that the palette still builds.
/// </summary>
internal static partial class StringDecoder
{
    internal static string GetString(int key) => "#" + (key & 0xFFFFFF).ToString("X6");

    internal static string ResolveString(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
}
