/*
 * Holds a sheet's name from before a rename; Undo assigns it to whichever sheet is the workspace's
 * active sheet at that moment.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Actions
{
    class RenameSheetAction : HistoryAction
    {
        string _oldName;

        public RenameSheetAction(string oldName)
        {
            _oldName = oldName;
        }

        public override void Undo(IWorkspace workspace)
        {
            workspace.ActiveSheet.Name = _oldName;
        }

        public override string Name => Strings.RenameSheet;        
    }
}
