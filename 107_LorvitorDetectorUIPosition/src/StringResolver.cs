/// <summary>
/// Accessor of this part's hidden strings (the settings page's control names and texts; written from its callers: the
/// obfuscator's decoder is in no part). It decodes nothing: each key gives back a placeholder made from the key alone,
/// as Core's StringDecoder does.
/// </summary>
internal static class StringResolver
{
    internal static string Get(int key)
    {
        return "#" + (key & 0xFFFFFF).ToString("X6");
    }
}
