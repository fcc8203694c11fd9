// ArrayUtil, which MarkerConditionsFilter calls: written from its caller
// ("an empty filter yields an empty string"), with only the member it calls.
namespace Lorvitor.ParameterLibrary.Core
{
    internal static class ArrayUtil
    {
        /// <summary>True when the array holds at least one item.</summary>
        internal static bool HasAny<T>(T[] items)
        {
            return items != null && items.Length > 0;
        }
    }
}
