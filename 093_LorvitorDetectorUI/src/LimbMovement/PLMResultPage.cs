// Written from its callers: the results page of the PLM update wizard. Shown, it runs
// the program's PLM update on
// the scoring it is given, with the settings page's choices, and shows how many periodic limb movements it now holds.
using System.Linq;
using System.Windows.Forms;
using Associations.Engine;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms;

namespace Lorvitor.DetectorUI.LimbMovement
{
	public class PLMResultPage : WizardPage
	{
		private readonly ConfigurationInfo _configInfo;
		private readonly IMarkers _scoring;
		private readonly Label _result = new Label { Dock = DockStyle.Fill };
		private bool _done;

		public PLMResultPage(ConfigurationInfo configInfo, IMarkers scoring)
		{
			_configInfo = configInfo;
			_scoring = scoring;
			Text = Strings.Results;
			Controls.Add(_result);
		}

		public override bool IsValid => _done;

		public override bool CanCancel => false;

		public override void OnSetActive()
		{
			base.OnSetActive();
			new PLMAssociationManager(_scoring, _configInfo.Signals, _configInfo.Settings).Run(_configInfo.Signals.ToList(), null);
			_result.Text = Strings.Results + ": " + _scoring.Find(Period.Any, Period.Relation.Overlaps, FullTypes.LimbMovements.Periodic).ToMarkers().Count() + " PLM";
			_done = true;
			RaiseStatusChanged();
		}
	}
}
