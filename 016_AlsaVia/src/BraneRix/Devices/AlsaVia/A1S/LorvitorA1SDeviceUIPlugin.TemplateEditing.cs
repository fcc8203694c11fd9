// The other half of LorvitorA1SDeviceUIPlugin, written from its callers: the template callback it registers.
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.Devices.AlsaVia.A1;

namespace BraneRix.Devices.AlsaVia.A1S {
    public partial class LorvitorA1SDeviceUIPlugin {
        /// <summary>
        /// Returns the edited template only when the wizard closes with OK; a null workspace and
        /// any other dialog result both give null.
        /// </summary>
        private RecordingTemplate EditRecordingTemplate(IWorkspace workspace, string name, RecordingTemplate template, Func<string, string, bool> nameValidator) {
            if (workspace == null)
                return null;
            using (var wizard = new LorvitorPSGRecordingTemplateWizard(workspace, template, name, true, nameValidator)) {
                var owner = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
                // The template is read here, before the using block disposes the wizard.
                return wizard.ShowDialog(owner) == DialogResult.OK ? wizard.RecordingTemplate : null;
            }
        }
    }
}
