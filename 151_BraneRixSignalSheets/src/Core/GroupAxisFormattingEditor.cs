/*
 * Formatting editor for a signal view that belongs to a signal group. CreateUI builds the
 * group-axis control, and ApplyChanges asks that control to apply its values, so CreateUI must run
 * first.
 */
using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Controls;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Core
{
    public class GroupAxisFormattingEditor : BaseSignalFormattingEditor
    {
        public override string Name => Lorvitor.CommonStrings.Strings.GroupAxisFormatterName;

        public override void ApplyChanges()
        {
            _control.ApplyValues();
        }

        public override bool CanEditObject(object editObject)
        {
            // This check has a side effect: it stores the cast result in SignalView, or null when
            // the object is not an ISignalView, even when it returns false.
            SignalView = editObject as ISignalView;
            return SignalView != null && SignalView.SignalGroup != null;
        }

        public override UserControl CreateUI(IWorkspace workspace)
        {
            _control = new GroupAxisControl(this);

            return _control;
        }

        private GroupAxisControl _control;
    }
}
