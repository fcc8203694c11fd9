/*
 * Declares a task pane's close, info, number and collapse flags plus a help id.
 */
namespace Lorvitor.ComponentModel.UI
{
    public interface ITaskPaneActions
    {
        bool CanClose { get; }
        bool HasInfo { get; }
        int HelpID { get; }
        bool ShowNumber { get; }
        bool CanCollapse { get; }
    }
}
