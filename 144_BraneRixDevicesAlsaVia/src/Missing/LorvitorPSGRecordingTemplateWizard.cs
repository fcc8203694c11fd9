using System;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.A1
{
    /// <summary>
    /// The A1's recording-template wizard on the new API (OnlineDeviceUIPlugin opens it), written from its older copy
    /// and the T3 and C1 template wizards: properties, headbox (which fills a new template's channels), respiratory and
    /// battery pages over one shared context. The additional-devices page has no new-API copy.
    /// </summary>
    public class LorvitorPSGRecordingTemplateWizard : WizardDialog
    {
        private readonly DeviceUIContext _context;

        public LorvitorPSGRecordingTemplateWizard(IWorkspace workspace, RecordingTemplate template, string deviceID,
                                                 bool showAdditionalDevices, Func<string, string, bool> validateName)
        {
            Text = Strings.LorvitorA1_RecordingTemplateWizard;
            Width = 660;
            Height = 560;

            _context = new DeviceUIContext(workspace, null, SetupParserVersion.Latest) { RecordingTemplate = template, DeviceID = deviceID };
            _context.Properties["NameReadOnly"] = template.IsTemporary;
            _context.Properties["OnlySupportLithiumBatteries"] = true;
            Wizard.AddWizardPage(new LorvitorPSGTemplatePropetiesPage(_context, validateName, false, string.Empty));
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
