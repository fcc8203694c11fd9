/// <summary>
/// Accessors of the strings that this part hides behind keys (w.cg in CalcEngine, Lorvitor.xyz.cg with
/// the keys of Localization.gs in the filter designers). They decode nothing: each key gives back a
/// placeholder made from the key alone, the same key the same placeholder.
/// </summary>
internal static class w
{
    internal static string cg(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
}

namespace Lorvitor
{
    /// <summary>Same placeholder accessor as <see cref="w"/>; decodes nothing.</summary>
    internal static class xyz
    {
        internal static string cg(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
    }

    internal static class Localization
    {
        /// <summary>
        /// Keys of the hidden messages of the filter designers. The original key values did not come
        /// with the part; these only tell the messages apart.
        /// </summary>
        internal static class gs
        {
            internal const int go = 1, gp = 2, gq = 3, gr = 4, gt = 5, gu = 6, gv = 7, gw = 8, gx = 9, gz = 10;
        }
    }
}
