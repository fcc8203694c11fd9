/*
 * Builds a four-page export wizard whose pages all share one ExportBridge, so what one page
 * records (format, signals, subject info, period) is seen by the pages after it. The bridge gets
 * the workspace's active period before any page is added.
 */
using BraneRix.Statistics;

using Lorvitor.ComponentModel;
using System;

namespace BraneRix.UI.Forms.Dialogs
{
    class ExportRecordingWizard : WizardDialog
    {


        private ExportBridge _bridge;

        public ExportRecordingWizard(Lorvitor.ApplicationModel.IWorkspace workspace, Object bridge)
        {
            // A bridge from the caller is reused only when it is an ExportBridge; null or any
            // other object gets a fresh one.
            if (bridge != null && bridge is ExportBridge)
                this._bridge = bridge as ExportBridge;
            else
                this._bridge = new ExportBridge();

            this._bridge.Period = workspace.Periods.Active;
            

            //select file format page
            this.Wizard.AddWizardPage(new ExportSelectFileFormatPage(workspace, this._bridge));
            //select signals page
            this.Wizard.AddWizardPage(new ExportSelectSignalsPage(workspace, this._bridge));
            //subject info page
            this.Wizard.AddWizardPage(new ExportSelectSubjectInfoPage(workspace,this._bridge));
            //select recording period page
            this.Wizard.AddWizardPage(new ExportSelectRecordingPeriodPage(workspace, this._bridge));

            Text = Lorvitor.CommonStrings.Strings.ExportRecordingWizard;           
        }




        public override void OnApply()
        {
        }
    }
}
