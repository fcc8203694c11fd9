/*
 * Declares exporting an item and a Join that reports success as a bool.
 */
namespace Lorvitor.ComponentModel.UI
{
    public interface IExportableItem
    {
        void Export();
        bool Join(IExportableItem other);
    }
}
