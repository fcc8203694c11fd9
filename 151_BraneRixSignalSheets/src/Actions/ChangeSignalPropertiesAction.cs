/*
 * Captures a sheet view's model under its ID, and Undo restores that model onto the active signal
 * sheet.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Actions
{
    public class ChangeSignalPropertiesAction : HistoryAction
    {
        readonly ISheetViewModel _viewModel;
        readonly Guid _id;

        public ChangeSignalPropertiesAction(ISheetView sourceView)
        {
            _id = sourceView.ID;
            _viewModel = sourceView.GetModel();
        }

        public override void Undo(IWorkspace workspace)
        {
            ISheetView view = workspace.ActiveSignalSheet.SignalCanvas.FindSheetView(_id);
            if (view != null && _viewModel != null)
            {
                // Records a new action that holds the view's current model before Restore
                // overwrites it, so the state being undone stays in the history.
                workspace.ActionManager.Add(new ChangeSignalPropertiesAction(view));
                // Recording is paused around Restore so that the sheet changes it makes are not
                // logged as further actions.
                workspace.ActionManager.SuspendRecording();
                _viewModel.Restore(workspace.ActiveSignalSheet, true);
                workspace.ActionManager.ResumeRecording();

            }
        }

        public override string Name => Strings.SignalProperties;
    }
}
