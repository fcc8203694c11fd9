/// <summary>
/// The accessor of the part's hidden strings (two log texts in Streams), a piece of the global StringTable. It
/// decodes nothing: each key gives back a placeholder made from the key alone.
/// </summary>
internal static partial class StringTable
{
    internal static string br(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
}
