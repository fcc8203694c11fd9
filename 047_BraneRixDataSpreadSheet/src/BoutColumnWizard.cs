/*
 * Two-page wizard for a bout column: both pages get the same workspace and one shared BoutFormat,
 * each copies its selections into it in its OnApply, and callers read the combined result from
 * Format.
 */
using System.Windows.Forms;

using BraneRix.UI;
using BraneRix.UI.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.DataSpreadSheet
{
    public class BoutColumnWizard : WizardDialog
    {
        readonly IWorkspace _workspace;
        readonly BoutFormat _boutFormat;

        public BoutColumnWizard(IWorkspace workspace)
        {
            _workspace = workspace;
            // One instance, shared by both pages and returned by Format.
            _boutFormat = new BoutFormat();

            Wizard.AddWizardPage(new BoutTypesWizardPage(_workspace, _boutFormat));
            Wizard.AddWizardPage(new BoutValuesWizardPage(_workspace, _boutFormat));

            Text = Resources.Strings.BoutColumnWizard;
        }

        public override void OnApply()
        {

        }

        public BoutFormat Format
        {
            get
            {
                return _boutFormat;
            }
        }
    }
}
