/// <summary>
/// Written for this build: the accessor of the strings that 105 hides. It decodes nothing: each key gives back a
/// placeholder made from the key alone (as 008's StringTable).
/// </summary>
internal static partial class StringTable
{
    internal static string GetString(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
}
