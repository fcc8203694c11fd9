/*
 * Wraps a single formula editor page for the given model in a wizard dialog whose finish button
 * reads OK. The page's text is exposed through Formula.
 */
using Lorvitor.CommonStrings;
using BraneRix.UI.Forms;

namespace BraneRix.MarkerGridSheet
{
	/// <summary>
	/// 
	/// </summary>
	public class MarkerFormulaColumnWizard
	: WizardDialog
	{
		#region Private Fields

		private readonly MarkerFormualEditorWizardPage _page;

		#endregion Private Fields

		#region Public Constructors

		/// <summary>
		/// 
		/// </summary>
		public MarkerFormulaColumnWizard(
			MarkerModel model
			)
		{
			_page = new MarkerFormualEditorWizardPage(model);
			Wizard.AddWizardPage(_page);
			SetFinishButtonLabel(Strings.OK);
			Text = Resources.Strings.FormulaColumnWizard;
		}

		#endregion Public Constructors

		#region Public Methods

		/// <summary>
		/// 
		/// </summary>
		public override void OnApply()
		{
		}

		#endregion Public Methods

		#region Public Properties

		/// <summary>
		/// 
		/// </summary>
		public string Formula
		{
			// Reads straight from the page's text box, so it returns whatever text the box holds
			// at the moment it is read.
			get { return _page.Formula; }
		}

		#endregion Public Properties
	}
}
