/*
 * Draws a severity indicator for two respiratory indices, each averaged over the recording's days.
 * Calculate fills _ahiValue and _odiValue from the workspace statistics, and DrawContents hands
 * them to a SeverityIndicatorControl that paints onto the given canvas. The chart has no settings,
 * no editor and no data object.
 */
using System;
using BraneRix.ReportEngine;
using System.Drawing;
using System.Windows.Forms;

using TXTextControl;
using TXTextControl.DataVisualization;

using log4net;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel.Extensions;

using BraneRix.UI.Forms.Controls;

namespace BraneRix.TXReportingSheets.Charts
{
    internal class SeverityIndicatorChart : TXChart<ChartDataBase>
    {
        private double _ahiValue;
        private double _odiValue;

        public override string Label
        {
            get { return Strings.RespiratoryIndices; }
        }

        public override string Id
        {
            get { return "SeverityIndicator"; }
        }

        public override string Category
        {
            get { return Strings.Charts; }
        }

        public override bool HasSettings
        {
            get { return false; }
        }

        protected override Size PlaceholderSize
        {
            get { return new Size(335, 135); }
        }

        public override bool AutoFitToWidth
        {
            get { return false; }
        }

        /// <summary>
        /// Any exception during calculation or drawing is swallowed, leaving the canvas untouched.
        /// </summary>
        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace)
        {
            try
            {
                Calculate(workspace);
                var chart = new SeverityIndicatorControl
                {
                    AHIValue = (float)_ahiValue,
                    ODIValue = (float)_odiValue
                };
                chart.DrawTo(canvas);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Averages per-hour counts over days with positive in-bed time. That time is the sleep
        /// duration when sleep scoring is available and the total in-bed period duration otherwise,
        /// and it only decides whether a day counts. Rates of 10 and 20 on two qualifying days give
        /// 15. With no qualifying day, both values become NaN.
        /// </summary>
        private void Calculate(IWorkspace workspace)
        {
            int count = 0;
            // Reset on each call because the fields hold running sums.
            _ahiValue = 0;
            _odiValue = 0;
            foreach (Period day in workspace.GetDays())
            {
                IStatistics statistics = workspace.Statistics.In(day).InBed;
                double inBedDuration;
                if (workspace.IsSleepScoringAvailable)
                {
                    var sleepStatistics = new SleepStatistics(statistics);
                    inBedDuration = sleepStatistics.SleepDuration.TotalMinutes;
                }
                else
                {
                    inBedDuration = statistics.Periods.TotalDuration.TotalMinutes;
                }

                if (inBedDuration > 0)
                {
                    // Apnea and hypopnea markers are counted together through the combined type
                    // flags.
                    _ahiValue += statistics.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour;
                    _odiValue += statistics.Markers[Types.OxygenSaturation].Periods.CountPerHour;
                    count++;
                }
            }

            if (count > 0)
            {
                _ahiValue /= count;
                _odiValue /= count;
            }
            else
            {
                _ahiValue = double.NaN;
                _odiValue = double.NaN;
            }
        }

        public override void OpenEditDialog(TextControl control, ChartFrame frame, IWorkspace workspace)
        {

        }

        public override void UpdateEditor(Panel panel, ChartFrame frame, IWorkspace workspace)
        {

        }

        /// <summary>
        /// Returns null, matching HasSettings being false.
        /// </summary>
        public override ChartDataBase CreateEmptyData()
        {
            return null;
        }
    }
}
