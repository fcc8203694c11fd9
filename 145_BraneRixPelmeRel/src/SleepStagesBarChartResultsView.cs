/*
 * Group wrapper holding a single SleepStagesBarChartView 48 pixels high, using the
 * ActiveAndAnyChildVisible visibility mode; its result update only defers to the base.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;

namespace BraneRix.PelmeRel
{
    internal class SleepStagesBarChartResultsView : GroupView
    {
        private const int _defaultViewHeight = 48;
        private SleepStagesBarChartView _view;


        public SleepStagesBarChartResultsView(SleepPlotInfo info) : base(info)
        {
            Visibility = GroupViewVisibility.ActiveAndAnyChildVisible;

            _view = new SleepStagesBarChartView(info,_defaultViewHeight);
            AddChild(_view);
        }

        public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters, IStatsInPeriod reportPeriod)
        {
            base.UpdateResultValues(interpreter, parameters, reportPeriod);
        }
    }
}
