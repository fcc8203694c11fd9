/*
 * Builds a two-page wizard dialog that shares one MarkerSignalFormat between its pages. The
 * selection page sets Signal as soon as the user picks a signal, and the processing page sets
 * Processing in its OnApply. Callers read the result through SignalFormat.
 */
using Lorvitor.ApplicationModel;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.UI.Forms;

namespace BraneRix.MarkerGridSheet
{
	/// <summary>
	/// 
	/// </summary>
	public class MarkerSignalColumnWizard
		: WizardDialog
	{
		#region Private Fields

		private readonly IWorkspace _workspace;
		private readonly MarkerSignalFormat _signalFormat;
		#endregion Private Fields

		#region Public Constructors

		/// <summary>
		/// 
		/// </summary>
		public MarkerSignalColumnWizard(
			IWorkspace workspace
			)
		{
			_workspace = workspace;
			_signalFormat = new MarkerSignalFormat();

			Wizard.AddWizardPage(new MarkerSignalSelectionWizardPage(_workspace, _signalFormat));
			// The processing page gets only the format, not the workspace, because it just chooses
			// a statistic for the signal selected on the first page.
			Wizard.AddWizardPage(new MarkerSignalProcessingWizardPage(_signalFormat));
			Text = Resources.Strings.EventSignalColumnWizard;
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
		public MarkerSignalFormat SignalFormat
		{
			get
			{
				return _signalFormat;
			}
		}

		#endregion Public Properties
	}
}
