// TextLookup: the accessor PSGParameters calls for its hidden strings (TextLookup.GetString(int)). It decodes
// nothing: it returns a placeholder made from the key, by the project's convention.
namespace Lorvitor.DynamicParameters
{
    internal static class TextLookup
    {
        internal static string GetString(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
    }
}
