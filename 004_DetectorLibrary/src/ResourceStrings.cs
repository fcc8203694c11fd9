// The accessor of the hidden strings (ResourceStrings.GetString(int)). It decodes nothing: it
// returns a placeholder made from the key. It adds to the class ResourceStrings (ResourceStrings.Designer.cs).
internal sealed partial class ResourceStrings
{
    internal static string GetString(int key)
    {
        return "#" + (key & 0xFFFFFF).ToString("X6");
    }
}
