/*
 * Restore returns an ISheetView for a given signal sheet, with a strict-typing flag.
 */
#region Namespaces



#endregion

namespace BraneRix.ComponentModel
{
    public interface ISheetViewModel
    {
        ISheetView Restore( ISignalSheet sheet, bool userStrictTyping );
    }
}
