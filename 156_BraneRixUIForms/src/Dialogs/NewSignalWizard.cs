using System;
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Dialogs
{
    /// <summary>
    /// The wizard of IDialogs' DerivedSignal and (Re)ReferencedSignal: its pages fill a bridge, and Finish adds the
    /// bridge's new signals to the recording, and to the active signal sheet when the sheet asked for them.
    /// </summary>
    public class NewSignalWizard : WizardDialog
    {
        private readonly IWorkspace _workspace;
        private readonly Func<IEnumerable<ISignal>> _signals;
        private readonly bool _addToSheet;

        public NewSignalWizard(IWorkspace workspace, string text, Func<IEnumerable<ISignal>> signals, bool addToSheet, params WizardPage[] pages)
        {
            _workspace = workspace;
            _signals = signals;
            _addToSheet = addToSheet;
            Text = text;
            foreach (WizardPage page in pages)
            {
                if (page != null)
                    Wizard.AddWizardPage(page);
            }
        }

        public override void OnApply()
        {
            foreach (ISignal signal in _signals())
            {
                if (signal == null)
                    continue;
                _workspace.Recording.Signals.Add(signal);
                if (_addToSheet)
                    _workspace.ActiveSignalSheet?.Add(signal);
            }
        }
    }
}
