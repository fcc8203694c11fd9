/*
 * Wraps one hypnogram child view, created with height 48, in a group that stays visible while
 * active and any child is visible. Each result update hides the child when the report period's
 * analysed range has no scoring epochs, then runs the base update.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ScoringEngine.Core.Settings;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Result view containing the information displayed in the "basics" section of the results.
    /// </summary>
    internal class HypnogramResultsView:GroupView
    {
        private readonly HypnogramView _view;

        
        public HypnogramResultsView(SleepPlotInfo info) : base(info)
        {
            Visibility = GroupViewVisibility.ActiveAndAnyChildVisible;
            _view = new HypnogramView(info,48);
            AddChild(_view);
        }

        public bool CanDraw
        {
            // Reports scoring availability from the child. This is separate from the epoch count
            // that drives the child's visibility in UpdateResultValues.
            get { return _view.IsScoringAvailable; }
        }

        public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters, IStatsInPeriod reportPeriod)
        {

            var sleepStatistics = new BraneRix.ReportEngine.SleepStatistics(reportPeriod.InAnalysis);
            // Visibility is decided before the base update runs.
            _view.Visible = sleepStatistics.NumberOfScoringEpochs > 0;
            base.UpdateResultValues(interpreter, parameters, reportPeriod);
        }
    }
}
