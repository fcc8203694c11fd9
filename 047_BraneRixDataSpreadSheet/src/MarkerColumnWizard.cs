/*
 * Runs two pages that share one MarkerFormat. The types page's OnApply writes the relation and
 * marker types, and the values page's OnApply writes the processing mode and trim flag. Format
 * returns that shared object, filled in place.
 */
using Lorvitor.ApplicationModel;
using BraneRix.DataSpreadSheet.Resources;
using BraneRix.UI.Forms;

namespace BraneRix.DataSpreadSheet
{
	public class MarkerColumnWizard : WizardDialog
	{
		private readonly IWorkspace _workspace;
		private readonly MarkerFormat _markerFormat;

		public MarkerColumnWizard(IWorkspace workspace)
		{
			_workspace = workspace;
			_markerFormat = new MarkerFormat();

			Wizard.AddWizardPage( new MarkerTypesWizardPage( _workspace, _markerFormat ) );
			Wizard.AddWizardPage( new MarkerValuesWizardPage( _workspace, _markerFormat ) );

			Text = Strings.EventColumnWizard;
		}

		public override void OnApply()
		{
		}

		public MarkerFormat Format
		{
			get { return _markerFormat; }
		}
	}
}
