// Accessor for the hidden-string keys (ints) that some methods pass where a uid or argument id stood.
// It decodes nothing: it returns a placeholder made from the key, the project's convention
// (see 050_CommonImages/src/e.bk.cs).
namespace Lorvitor.ParameterLibrary.Models
{
    internal static class HiddenString
    {
        internal static string Get(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
    }
}
