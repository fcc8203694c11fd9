/*
 * Builds a two-page wizard that derives grid-type signals from the workspace recording. The input
 * page and the derivation page share one DerivedSignalBridge, and the results are left on that
 * bridge.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Settings;

namespace BraneRix.UI.Forms.Dialogs
{
    /// <summary>
    /// A wizard that lets a user create a derived signal with signals
    /// from a Recording embedded into the DerivedSignalGrid.
    /// </summary>
    public class SignalGridWizard : WizardDialog
    {
        private IWorkspace _workspace;
        private DerivedSignalBridge _bridge;

        public SignalGridWizard(IWorkspace workspace, TimeSpan epochSize, bool synchronizeEpochs)
        {
            _workspace = workspace;

            _bridge = new DerivedSignalBridge();
            _bridge.SynchronizeToScoringEpochs = synchronizeEpochs;
            // A positive size, for example 30 seconds, fixes the epoch; zero or a negative size
            // falls back to the workspace's epoch size and leaves it unfixed.
            if (epochSize.TotalSeconds > 0d)
            {
                _bridge.FixedEpochSize = true;
                _bridge.EpochSize = epochSize;
            }
            else
            {
                _bridge.FixedEpochSize = false;
                _bridge.EpochSize = _workspace.EpochSize;
            }

            _bridge.DerivedTypes = new DeriveType[] { DeriveType.Grid };

            Wizard.AddWizardPage(new DerivedSignalInputPage(_workspace.Recording, _bridge));
            Wizard.AddWizardPage(new DerivedSignalPage(_workspace, _bridge));
        }


        /// <summary>
        /// Nothing is inserted on apply; the results stay on the bridge and are reachable through
        /// DerivedSignals.
        /// </summary>
        public override void OnApply()
        {

        }

        public ISignal[] DerivedSignals
        {
            get { return _bridge.DerivedSignals; }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalGridWizard));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "SignalGridWizard";
            this.ResumeLayout(false);
        }
    }
}
