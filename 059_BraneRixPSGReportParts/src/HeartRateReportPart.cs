using System;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// The heart rate overview report part (written from its plugin, HeartRateReportPartPlugin, of the pulse
    /// oximetry category): the heart rate (else the pulse) signal's average, lowest and highest value in bed, values
    /// of 10 or less and above 200 left out as the pediatric part leaves them out ("_hrAverage", "_hrMin", "_hrMax"),
    /// and the bradycardia and tachycardia events' count and index (rows keyed Brady, Tachy).
    /// </summary>
    public class HeartRateReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public HeartRateReportPart()
        {
            Sections.Add(detail);
            ReportStart += OnReportStart;
        }

        public IReportContext Context { get; set; }

        public StatsInPeriod StatsInPeriod { get; set; }

        public bool KeepWithNext
        {
            get { return false; }
        }

        private void OnReportStart(object sender, EventArgs e)
        {
            detail.Controls.Clear();
            IStatistics inBed = StatsInPeriod.InBed;
            ISignal signal = SignalUtility.GetHeartRateSignal(Context.Workspace) ?? SignalUtility.GetPulseSignal(Context.Workspace);
            ISignalStatistics rate = signal != null ? inBed.Signal(signal)[x => x > 10 && x <= 200] : null;
            bool hasRate = rate != null && rate.Periods.Count > 0;
            string[] names = { "_hrAverage", "_hrMin", "_hrMax" };
            string[] values = { hasRate ? ReportFormat.Value(rate.Average) : "-", hasRate ? ReportFormat.Value(rate.Min.Value) : "-",
                hasRate ? ReportFormat.Value(rate.Max.Value) : "-" };
            string[] labels = { Strings.Average, Strings.Min, Strings.Max };
            for (int i = 0; i < names.Length; i++)
            {
                detail.Controls.Add(new Label { Name = "_label" + names[i], Text = Strings.Pulse + " " + labels[i], Top = i * 0.2F, Width = 2.5F, Height = 0.2F });
                detail.Controls.Add(new TextBox { Name = names[i], Text = values[i], Left = 2.5F, Top = i * 0.2F, Width = 1.1F, Height = 0.2F });
            }
            var rows = new[] { Tuple.Create("Brady", FullTypes.Arrhythmia.Bradycardia), Tuple.Create("Tachy", FullTypes.Arrhythmia.Tachycardia) };
            for (int i = 0; i < rows.Length; i++)
            {
                PeriodStatistics periods = inBed.Markers[rows[i].Item2].Periods;
                ApneaStatisticsReportPart.AddRow(detail, names.Length + i, rows[i].Item1, new[] { rows[i].Item2.ToString(),
                    ReportFormat.Count(periods.Count), ReportFormat.Index(periods.CountPerHour, false),
                    ReportFormat.DurationSeconds(periods.AverageDuration), ReportFormat.DurationSeconds(periods.LongestDuration) });
            }
            detail.Height = (names.Length + rows.Length) * 0.2F;
        }
    }
}
