/*
 * Formatting editor for workspace settings. CreateUI builds the workspace formatting control, and
 * ApplyChanges asks it to apply its values.
 */
using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Controls;
using Lorvitor.CommonStrings;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Core
{
    public class WorkspaceFormattingEditor : BaseSheetFormattingEditor
    {
        public WorkspaceFormattingEditor()
        {
        }

        public override string Name => Strings.WorkspaceCaption;

        public override void ApplyChanges()
        {
            // Depends on CreateUI having already created the control.
            _control.ApplyValues();
        }

        public override UserControl CreateUI(IWorkspace workspace)
        {
            _control = new WorkspaceFormattingControl(this);
            return _control;
        }

        private WorkspaceFormattingControl _control;
    }
}
