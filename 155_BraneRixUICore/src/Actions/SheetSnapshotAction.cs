/*
 * Undoes sheet changes by restoring a saved SheetModel onto the active sheet. Each undo first
 * captures the current model and then pushes a new snapshot action holding it, so that undo can
 * itself be reversed.
 */
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Core.Actions
{
    public class SheetSnapshotAction : HistoryAction
    {
        private SheetModel _sheetModel;
        private string _label;

        public SheetSnapshotAction(string label, ISheet sheet)
        {
            _label = label;
            // A model is captured only while recording; otherwise it stays null and undo clears
            // the sheet.
            if (sheet.Workspace.ActionManager.IsRecording)
            {
                _sheetModel = sheet.GetModel();
            }
        }

        public SheetSnapshotAction(string label, SheetModel model)
        {
            _label = label;
            _sheetModel = model;
        }

        public override void Undo(IWorkspace workspace)
        {
            // Taken before anything is restored, so the action pushed at the end holds the
            // pre-undo state.
            var prevModel = workspace.ActiveSheet.GetModel();

            workspace.ActionManager.SuspendRecording();

            // A null snapshot empties the active signal sheet instead of applying a template.
            if (_sheetModel == null)
            {
                if (workspace.ActiveSignalSheet != null)
                {
                    workspace.ActiveSignalSheet.RemoveAll();
                }
            }
            else
            {
                SignalSheetTemplate sheetTemplate = new SignalSheetTemplate { SheetModel = _sheetModel };
                sheetTemplate.Apply(workspace.ActiveSheet);
            }

            workspace.ActionManager.ResumeRecording();

            // Added after recording resumes so that this action is recorded.
            workspace.ActionManager.Add(new SheetSnapshotAction(_label, prevModel));
        }

        public override string Name
        {
            get { return _label; }
        }
    }
}
