/// <summary>
/// Accessor of the strings that this part hides. It decodes nothing: each key gives back a
/// placeholder made from the key alone, the same key the same placeholder.
/// </summary>
internal static class k
{
	internal static string ce(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
}
