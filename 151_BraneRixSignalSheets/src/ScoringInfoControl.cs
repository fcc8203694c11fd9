// Written from its callers: ScoringsControl's designer places it and ScoringsControl
// hands it the ActiveScoringModel. It shows the active scoring's name and its scorings, and follows the model's updates.
using System;
using System.Windows.Forms;

namespace BraneRix.SignalSheets
{
    public class ScoringInfoControl : UserControl
    {
        private readonly Label _name = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly ListBox _scorings = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private ActiveScoringModel _model;

        public ScoringInfoControl()
        {
            Controls.Add(_scorings);
            Controls.Add(_name);
        }

        public void Initialize(ActiveScoringModel model)
        {
            if (_model != null)
                _model.Updated -= OnUpdated;
            _model = model;
            _model.Updated += OnUpdated;
            Fill();
        }

        private void OnUpdated(object sender, EventArgs e)
        {
            if (InvokeRequired)
                BeginInvoke(new Action(Fill));
            else
                Fill();
        }

        private void Fill()
        {
            _name.Text = _model.Name;
            _scorings.Items.Clear();
            foreach (ScoringRepresentation scoring in _model)
                _scorings.Items.Add(scoring.FullName);
        }
    }
}
