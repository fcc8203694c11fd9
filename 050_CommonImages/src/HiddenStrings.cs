/// <summary>
/// Accessor of the resource names that this part hides. It decodes nothing: each key gives back
/// a placeholder made from the key alone, the same key the same placeholder.
/// </summary>
internal static class e
{
	internal static string bk(int key)
	{
		return "#" + (key & 0xFFFFFF).ToString("X6");
	}
}
