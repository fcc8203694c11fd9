/*
 * Supplies a formatting editor that accepts only signal views whose signal is a derived signal,
 * and builds its formatting control on request; CanEditObject records the view it is handed before
 * any UI is built.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Designers;
using ISignalView = Lorvitor.ApplicationModel.ISignalView;

namespace BraneRix.SignalSheets.Core
{
    public class DerivedSignalsFormattingEditor : BaseSignalFormattingEditor
    {
        public override string Name
        {
            get { return Strings.DerivedSignals; }
        }

        public override System.Windows.Forms.UserControl CreateUI(IWorkspace workspace)
        {
            // Each call makes a new control bound to this editor, and the field keeps only the
            // latest one.
            _control = new DerivedSignalFormattingControl(this);
            return _control;
        }

        public override bool CanEditObject(object editObject)
        {
            bool retVal = false;
            // Assigned before the check, so a non-view object leaves SignalView null, while a view
            // of a non-derived signal stays stored even though false is returned.
            SignalView = editObject as ISignalView;
            if (SignalView != null)
            {
                IDerivedSignal dSignal = SignalView.Signal as IDerivedSignal;
                if (dSignal != null)
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        private DerivedSignalFormattingControl _control;
    }
}
