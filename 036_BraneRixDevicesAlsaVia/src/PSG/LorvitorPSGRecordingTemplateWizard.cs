/*
 * Opens a dialog for editing one recording template. The constructor fills in any empty channel or
 * reference list and builds one DeviceUIContext that every page shares. It then adds the pages in
 * a fixed order, with the additional-devices page only when the caller asks for it.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.AlsaVia.PSG
{
    class LorvitorPSGRecordingTemplateWizard : WizardDialog
    {
        public LorvitorPSGRecordingTemplateWizard(IWorkspace workspace, RecordingTemplate template, string deviceID,
                                             bool showAdditionalDevices, Func<string, string, bool> validateName)
        {
            Text = Strings.LorvitorA1_RecordingTemplateWizard;

            // A template with no channels gets its defaults here; the flag is true only for the
            // "TelmeTec.A1Device" ID.
            if (template.Channels.Count == 0)
            {
                LorvitorPSGDeviceUtilities.InitializeNewTemplate(template, deviceID == "TelmeTec.A1Device");
            }

            if (template.References.Count == 0)
            {
                template.References.Add(ReferenceTemplate.DefaultExGReference);
            }

            Width = 660;
            Height = 560;

            // All pages receive this same context, so each one edits the same template object.
            var context = new DeviceUIContext(null, workspace, null)
                              {
                                  RecordingTemplate = template,
                                  DeviceID = deviceID
                              };

            // A temporary template gets a read-only name.
            context.Properties["NameReadOnly"] = template.IsTemporary;
            context.Properties["OnlySupportLithiumBatteries"] = true;
            Wizard.AddWizardPage(new LorvitorPSGTemplatePropetiesPage(context, validateName));
            Wizard.AddWizardPage(new LorvitorPSGHeadBoxPage(context));
            Wizard.AddWizardPage(new LorvitorPSGRespiratoryPage(context));

            if (showAdditionalDevices)
            {
                Wizard.AddWizardPage(new AdditionalDevicesWizardPage(context));
            }

            Wizard.AddWizardPage(new A1BatteryTypeWizardPage(context));
        }

        /// <summary>
        /// The constructor assigns Text, and sealing the override keeps that call from reaching a
        /// subclass override.
        /// </summary>
        public sealed override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }
    }
}
