/// <summary>
/// Accessor of this assembly's hidden strings (the settings pages' control names, fonts and texts; written for this
/// build: the obfuscator's decoder is in no part). It decodes nothing: each key gives back a placeholder made from the
/// key alone, as Core's StringDecoder does.
/// </summary>
internal static class StringDecoder
{
    internal static string bi(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
}
