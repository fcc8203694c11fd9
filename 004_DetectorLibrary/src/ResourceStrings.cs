// The accessor of 004's hidden strings (ResourceStrings.GetString(int)). It decodes nothing: it
// returns a placeholder made from the key. The class ResourceStrings itself is 026's
// (ResourceStrings.Designer.cs); one class of that name per assembly, so this adds to it.
internal sealed partial class ResourceStrings
{
    internal static string GetString(int key)
    {
        return "#" + (key & 0xFFFFFF).ToString("X6");
    }
}
