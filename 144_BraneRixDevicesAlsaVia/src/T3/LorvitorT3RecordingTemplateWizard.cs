/*
 * Wizard dialog for editing a T3 recording template, with one DeviceUIContext shared among its
 * pages, which are added in the order template properties, device properties and battery type.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW;
using BraneRix.UI.Forms;
using BraneRix.Devices.AlsaVia.Common;

namespace BraneRix.Devices.AlsaVia.T3
{
	public class LorvitorT3RecordingTemplateWizard : WizardDialog
	{
    private readonly DeviceUIContext _context;

    public LorvitorT3RecordingTemplateWizard(
			IWorkspace workspace, 
			RecordingTemplate template, 
			bool nameIsReadOnly,
      Func<string, string, bool> validateName)
    {
      Text = Strings.LorvitorT3_RecordingTemplateWizard;
      Width = 660;
      Height = 580;

      _context = new DeviceUIContext(workspace, null, SetupParserVersion.Unknown);
      _context.RecordingTemplate = template;
      _context.Properties["NameReadOnly"] = nameIsReadOnly;
      _context.DeviceID = "TelmeTec.T3Device";

      Wizard.AddWizardPage(new LorvitorT3TemplatePropertiesPage(_context, validateName));
      // This page gets the same template object that RecordingTemplate returns, so edits it makes
      // are visible through that property.
      Wizard.AddWizardPage(new T3DevicePropertiesWizardPage(_context.DeviceManager, _context.RecordingTemplate));
      // The battery page is offered the three types combined as flags.
      Wizard.AddWizardPage(new BatteryTypeWizardPage(_context, BatteryType.Alkaline | BatteryType.NiMH | BatteryType.Lithium));
    }

    public RecordingTemplate RecordingTemplate
    {
      get { return _context.RecordingTemplate; }
    }
  }
}
