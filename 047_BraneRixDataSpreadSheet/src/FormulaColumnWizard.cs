/*
 * Hosts one formula-editor page for the given grid model. OnApply does nothing, so the caller
 * reads the entered text through Formula after the dialog closes.
 */
using Lorvitor.CommonStrings;
using BraneRix.UI.Forms;

namespace BraneRix.DataSpreadSheet
{
	public class FormulaColumnWizard : WizardDialog
	{
		private readonly FormualEditorWizardPage _page;

		public FormulaColumnWizard(SignalGridModel model)
		{
		    _page = new FormualEditorWizardPage(model);
			Wizard.AddWizardPage(_page);
			SetFinishButtonLabel(Strings.OK);
			Text = Resources.Strings.FormulaColumnWizard;
		}

		public override void OnApply()
		{}

		public string Formula
		{
			get { return _page.Formula; }
		}
	}

}
