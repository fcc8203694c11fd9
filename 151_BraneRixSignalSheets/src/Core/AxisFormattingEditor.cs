/*
 * Offers value-axis formatting for a signal view only when the view isn't in a signal group.
 * CanEditObject stores the view, CreateUI builds the control from it, and ApplyChanges commits the
 * control's values, so the calls must come in that order.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using BraneRix.SignalSheets.Controls;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Core {
    public class AxisFormattingEditor : BaseSignalFormattingEditor {
        AxisFormattingControl _control;
        public override string Name {
            get { return Strings.AxisFormatterName; }
        }

        public override bool CanEditObject(object editObject) {
            // Stored even when the check fails, so a rejected object leaves SignalView null or set
            // to a grouped view.
            SignalView = editObject as ISignalView;
            if(SignalView != null && ((ISheetView)SignalView).SignalGroup == null)
                return true;
            return false;
        }

        public override void ApplyChanges() {
            _control.ApplyValues();
        }

        public override UserControl CreateUI(IWorkspace workspace) {
            _control = new AxisFormattingControl(SignalView, SignalView.ValueAxis);
            return _control;
        }
    }
}
