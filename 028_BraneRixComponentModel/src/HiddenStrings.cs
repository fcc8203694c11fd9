/// <summary>
/// Accessor of the strings that this part hides behind ab.gx(int). It decodes nothing: each key
/// gives back a placeholder made from the key alone, the same key the same placeholder.
/// </summary>
internal static class ab
{
	internal static string gx(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
}
