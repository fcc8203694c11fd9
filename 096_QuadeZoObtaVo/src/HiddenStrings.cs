/// <summary>
/// The part's hidden-string accessors (its decoder StringTable.cs is not built). They decode nothing: each key gives back
/// a placeholder made from it ('#' and the key's low 24 bits in hex), as the README says for the other parts' accessors.
/// </summary>
internal static partial class StringTable
{
	internal static string Get(int id) => "#" + (id & 0xFFFFFF).ToString("x6");
}

internal static class i
{
	internal static string bo(int id) => StringTable.Get(id);
}
