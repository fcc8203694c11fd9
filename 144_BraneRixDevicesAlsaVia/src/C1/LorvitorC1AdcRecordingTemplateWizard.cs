/*
 * Builds a two-page wizard for editing a recording template, with the template properties page
 * first and the head box page second. The template and device ID are wrapped in one
 * DeviceUIContext that both pages read and write, so the edits land directly on the passed
 * template object. The name is made read-only for temporary templates through the context's
 * NameReadOnly property. After the dialog closes, RecordingTemplate returns the same edited
 * object.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagementFW;
using QuadeZo.QuadeZo.C1;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls.RecordingManager;

namespace BraneRix.Devices.AlsaVia.C1
{
    public class LorvitorC1ADCRecordingTemplateWizard : WizardDialog
    {
        private DeviceUIContext _context;

        public LorvitorC1ADCRecordingTemplateWizard(IWorkspace workspace, RecordingTemplate template, string deviceID, bool showAdditionalDevices, Func<string, string, bool> validateName)
        {
            Text = Strings.LorvitorC1_RecordingTemplateWizard;

            Width = 660;
            Height = 560;

            _context = new DeviceUIContext(workspace, null, SetupParserVersion.Latest)
            {
                RecordingTemplate = template,
                DeviceID = deviceID
            };

            // The properties page reads this flag in PopulateControls to lock the name box.
            _context.Properties["NameReadOnly"] = template.IsTemporary;

            Wizard.AddWizardPage(new LorvitorC1ADCTemplatePropetiesPage(_context, validateName));
            Wizard.AddWizardPage(new LorvitorC1ADCHeadBoxPage(_context));
        }

        public sealed override string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        public RecordingTemplate RecordingTemplate => _context.RecordingTemplate;
    }
}
