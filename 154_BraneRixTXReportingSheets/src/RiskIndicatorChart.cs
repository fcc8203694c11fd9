/*
 * Renders a risk-indicator graphic into a report chart frame. DrawContents takes the subject age
 * from the recording and averages per-day AHI and ODI over the workspace days. It then passes
 * those values to RiskIndicatorRenderer together with four severity labels and their thresholds.
 * Any exception during drawing is swallowed, so the canvas is left as it was. The chart has no
 * settings, no edit dialog and no empty data.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ReportEngine;
using BraneRix.UI.Core;
using TXTextControl;
using TXTextControl.DataVisualization;

namespace BraneRix.TXReportingSheets
{
	class RiskIndicatorChart : TXChart
	{
        /// <summary>
        /// Used when the recording has no age. Because the field keeps its value, a later recording
        /// without an age reuses the last age drawn.
        /// </summary>
        private int _age = 50;
        private double _ahiValue;
        private double _odiValue;
        private double _siValue;

        public RiskIndicatorChart()
		{
		}

        /// <summary>
        /// IsAvailable is always true here, so this always defers to the base placeholder.
        /// </summary>
        public override ChartFrame CreatePlaceholderChart(TextControl control)
        {
            if (!IsAvailable)
                return null;
            
            return base.CreatePlaceholderChart(control);

        }
        
        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace)
		{
			try
			{
                var age = workspace.Recording.Info.SubjectInfo.Age;
			    if (age.HasValue)
			    {
			        _age = age.Value;
			    }
                // Refills the three averages for this workspace before they are read below.
                Calculate(workspace);

                double ahiValue = _ahiValue;
                double odiValue = _odiValue;

                var bounds = new Rectangle(0, 0, size.Width, size.Height);

                var risk = new RiskIndicatorRenderer();
                risk.DrawBorder = _drawBorder;
                // The labels and thresholds are paired by position, four of each.
                risk.Draw(canvas, bounds, new[] { Strings.Normal, Strings.Mild, Strings.Moderate, Strings.Severe },
                          new[] { 0.1f, 0.3f, 0.6f, 1.0f }, (float)ahiValue,
                          (float)odiValue, _age, true);

            }
            catch
            {
            }
        }


        /// <summary>
        /// Sums per-hour counts only for days with positive minutes and divides by the number of
        /// such days. For example, days with AHI 10 and 20 plus a day with 0 minutes give (10+20)/2
        /// = 15. When no day counts, every value is NaN.
        /// </summary>
        private void Calculate(IWorkspace workspace)
        {
            int effCounts = 0;
            _ahiValue = 0;
            _odiValue = 0;
            _siValue = 0;
            foreach (Period day in workspace.GetDays())
            {
                var statistics = workspace.Statistics.In(day).InBed;
                double minutes = 0;
                // Uses sleep duration when sleep scoring exists; otherwise it uses the total
                // in-bed period duration. Either way the value only decides whether the day is
                // counted.
                if (workspace.IsSleepScoringAvailable)
                {
                    var sleepStatistics = new SleepStatistics(statistics);
                    minutes = sleepStatistics.SleepDuration.TotalMinutes;
                }
                else
                {
                    minutes = statistics.Periods.TotalDuration.TotalMinutes;
                }
                if (minutes > 0)
                {
                    _ahiValue += statistics.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour;
                    _odiValue += statistics.Markers[Types.OxygenSaturation].Periods.CountPerHour;
                    _siValue += statistics.AsReference()[FullTypes.Snore.Train].Periods.DurationPercentage;
                    effCounts++;
                }
            }
            if (effCounts > 0)
            {
                _ahiValue /= effCounts;
                _odiValue /= effCounts;
                _siValue /= effCounts;
            }
            else
            {
                _ahiValue = double.NaN;
                _odiValue = double.NaN;
                _siValue = double.NaN;
            }
        }

        public override bool HasSettings
        {
            get { return false; }
        }

        public override bool IsAvailable
        {
            get
            {
                return true;
            }
        }

        public override string Label
        {
            get
            {
                return Strings.RiskIndicator;
            }
        }

        public override string Id
        {
            get
            {
                return "RiskIndicator";
            }
        }

        public override string Category
        {
            get
            {
                return Strings.Charts;
            }
        }

        /// <summary>
        /// Copied to the renderer on each DrawContents call.
        /// </summary>
        private bool _drawBorder;
        public bool DrawBorder
        {
            get { return _drawBorder;}
            set{ _drawBorder = value; }
        }

        public override void OpenEditDialog(TextControl control, ChartFrame frame, IWorkspace workspace)
        {
        }

        public override void UpdateEditor(Panel panel, ChartFrame frame, IWorkspace workspace)
        {

        }
        
        public override IJsonCreator CreateEmptyData()
        {
            return null;
        }
    }
}
