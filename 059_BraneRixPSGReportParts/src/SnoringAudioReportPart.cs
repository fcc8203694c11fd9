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
    /// The snoring audio report part (written from its plugin, SnoringAudioReportPartPlugin): snore breaths
    /// and snore trains over the time in bed, all and supine (keys All, Supine): snores ("_snores"), snore index
    /// ("_snoreIndex"), minutes in snore trains ("_trainTime") and their share of that time in bed ("_trainPercent"), and
    /// the audio dB signal's average and highest there ("_dbAverage", "_dbMax"; "-" without such a signal).
    /// </summary>
    public class SnoringAudioReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public SnoringAudioReportPart()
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
            string[] names = { "_label", "_snores", "_snoreIndex", "_trainTime", "_trainPercent", "_dbAverage", "_dbMax" };
            ApneaStatisticsReportPart.AddRow(detail, 0, "", new[] { "", Strings.Count, Strings.Index, Strings.Duration + " [" + Strings.Unit_Minute + "]",
                Strings.Report_PercentOfTIB + " [%]", "dB " + Strings.Average, "dB " + Strings.Max }, names);
            ISignal audio = SignalUtility.GetAudioDBSignal(Context.Workspace);
            var rows = new[] { Tuple.Create("All", StatsInPeriod.InBed), Tuple.Create("Supine", StatsInPeriod.InBed[FullTypes.Position.Supine]) };
            for (int i = 0; i < rows.Length; i++)
            {
                IStatistics stats = rows[i].Item2;
                PeriodStatistics snores = stats.Markers[(Expression)FullTypes.Breath.Snore | (Expression)FullTypes.SnoreBreath.Breath].Periods;
                PeriodStatistics trains = stats.Markers[FullTypes.Snore.Train].Periods;
                ISignalStatistics db = audio != null && stats.Periods.Count > 0 ? stats.Signal(audio) : null;
                bool hasDb = db != null && db.Periods.Count > 0;
                ApneaStatisticsReportPart.AddRow(detail, i + 1, rows[i].Item1, new[] { rows[i].Item1, ReportFormat.Count(snores.Count),
                    ReportFormat.Index(snores.CountPerHour, false), ReportFormat.DurationMinutes(trains.TotalDuration),
                    ReportFormat.PercentageOf(trains.TotalDuration, stats.Periods.TotalDuration, true),
                    hasDb ? ReportFormat.Value(db.Average) : "-", hasDb ? ReportFormat.Value(db.Max.Value) : "-" }, names);
            }
            detail.Height = (rows.Length + 1) * 0.2F;
        }
    }
}
