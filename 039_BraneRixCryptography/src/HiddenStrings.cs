/// <summary>
/// Accessor of the strings that this part hides (s.cc(int)). It decodes nothing: each key gives back
/// a placeholder made from the key alone, the same key the same placeholder.
/// </summary>
namespace libx
{
	internal static class s
	{
		internal static string cc(int key)
		{
			return "#" + (key & 0xFFFFFF).ToString("X6");
		}
	}
}
