using System;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.A1
{
    /// <summary>
    /// The A1's recording-template wizard on the new API (016's A1 and A1S plugins and OnlineDeviceUIPlugin open it),
    /// written from its older copy and the T3 and C1 template wizards: a template with no channels is new and gets the
    /// device's defaults, then properties, headbox, respiratory and battery pages over one shared context. The
    /// additional-devices page has no new-API copy.
    /// </summary>
    public class LorvitorPSGRecordingTemplateWizard : WizardDialog
    {
        private readonly DeviceUIContext _context;

        public LorvitorPSGRecordingTemplateWizard(IWorkspace workspace, RecordingTemplate template, string deviceID,
                                                 bool showAdditionalDevices, Func<string, string, bool> validateName)
        {
            Text = Strings.LorvitorA1_RecordingTemplateWizard;

            // A template with no channels is new: the device's defaults, with audio for the A1 recorder.
            var isA1Recorder = deviceID == "TelmeTec.A1Device";
            if (template.Channels.Count == 0)
            {
                LorvitorPSGDeviceUtilities.InitializeNewTemplate(template, null, isA1Recorder);
            }

            if (template.References.Count == 0)
            {
                template.References.Add(ReferenceTemplate.DefaultExGReference);
            }

            Width = 660;
            Height = 560;

            _context = new DeviceUIContext(workspace, null, SetupParserVersion.Latest) { RecordingTemplate = template, DeviceID = deviceID };
            _context.Properties["NameReadOnly"] = template.IsTemporary;
            _context.Properties["OnlySupportLithiumBatteries"] = true;
            Wizard.AddWizardPage(new LorvitorPSGTemplatePropetiesPage(_context, validateName, isA1Recorder, string.Empty));
            Wizard.AddWizardPage(new LorvitorPSGHeadBoxPage(_context));
            Wizard.AddWizardPage(new LorvitorPSGRespiratoryPage(_context));
            Wizard.AddWizardPage(new A1BatteryTypeWizardPage(_context));
        }

        public sealed override string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        public RecordingTemplate RecordingTemplate => _context.RecordingTemplate;
    }
}
