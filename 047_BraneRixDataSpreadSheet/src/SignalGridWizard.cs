/*
 * Wizard dialog with two pages that share one CustomDerivedSignalBridge, which the constructor
 * sets up before the pages are added. One page gets the workspace recording, and the other gets
 * the application settings and existing custom derived signals. DerivedSignals returns whatever
 * the bridge holds when it is read.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Settings;

namespace BraneRix.DataSpreadSheet
{
	public class SignalGridWizard : WizardDialog
	{
		public SignalGridWizard(IWorkspace workspace, TimeSpan epochSize, Boolean synchronizeEpochs)
		{
			_workspace = workspace;

			_bridge = new CustomDerivedSignalBridge();
			_bridge.SynchronizeToScoringEpochs = synchronizeEpochs;
			// A positive epochSize fixes the epoch length. Zero or negative turns fixed sizing off
			// and uses the workspace epoch size instead.
			if (epochSize.TotalSeconds > 0)
			{
				_bridge.FixedEpochSize = true;
				_bridge.EpochSize = epochSize;

			}
			else
			{
				_bridge.FixedEpochSize = false;
				_bridge.EpochSize = _workspace.EpochSize;
			}
			// Only the Band and Ratio derived types are offered to the pages.
			_bridge.DerivedTypes = new[] { DeriveType.Band, DeriveType.Ratio };

			base.Wizard.AddWizardPage(new CustomDerivedSignalInputPage(_workspace.Recording, _bridge));
			base.Wizard.AddWizardPage(new CustomDerivedSignalPage(_workspace.Application.Settings, _workspace.CustomDerivedSignals, _bridge));
			Text = Resources.Strings.SignalColumnWizard;
		}

		public override void OnApply()
		{

		}

		/// <summary>
		/// Reads the shared bridge directly, so it shows the pages' edits without any copy step.
		/// </summary>
		public ISignal[] DerivedSignals => _bridge.CustomDerivedSignals;

		private readonly IWorkspace						_workspace;
		private readonly CustomDerivedSignalBridge		_bridge;
	}
}
