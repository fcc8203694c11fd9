/*
 * Builds a two-page wizard dialog in which both pages get the same workspace and one shared
 * MarkerStatisticsFormat instance. Whatever either page writes into that object is what callers
 * read back through Format once the dialog is done.
 */
using Lorvitor.ApplicationModel;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.UI.Forms;

namespace BraneRix.MarkerGridSheet
{
	/// <summary>
	/// 
	/// </summary>
	public class MarkerColumnWizard
		: WizardDialog
	{
		#region Private Fields

		private readonly IWorkspace _workspace;
		private readonly MarkerStatisticsFormat _markerFormat;
		#endregion Private Fields

		#region Public Constructors

		/// <summary>
		/// 
		/// </summary>
		public MarkerColumnWizard(
			IWorkspace workspace
			)
		{
			_workspace = workspace;
			_markerFormat = new MarkerStatisticsFormat();

			// The types page is added before the values page, and both hold the same format
			// object, so the values page works from whatever the first page stored.
			Wizard.AddWizardPage(new MarkerTypesWizardPage(_workspace, _markerFormat));
			Wizard.AddWizardPage(new MarkerValuesWizardPage(_workspace, _markerFormat));
			Text = Resources.Strings.EventColumnWizard;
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
		public MarkerStatisticsFormat Format
		{
			get
			{
				return _markerFormat;
			}
		}

		#endregion Public Properties
	}
}
