namespace BraneRix.DataEngine.BrarovanFileFormat
{
	/// <summary>
	/// Written from its callers: the accessor of the strings this part hides. It decodes nothing: each key gives back a
	/// placeholder made from the key alone ("#" and the key's low 24 bits in hex).
	/// </summary>
	internal static class StringTable
	{
		internal static string Lookup(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
	}

	/// <summary>
	/// Written from its callers: the part's resource texts, each its own name as its text (no .resx came with the part).
	/// </summary>
	internal static class ResourceStrings
	{
		internal static string StringResource02() => "StringResource02";
		internal static string StringResource04() => "StringResource04";
		internal static string StringResource06() => "StringResource06";
		internal static string StringResource07() => "StringResource07";
		internal static string StringResource08() => "StringResource08";
		internal static string StringResource09() => "StringResource09";
		internal static string StringResource10() => "StringResource10";
	}
}
