using System;
using System.Collections.Generic;
using System.Linq;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using BraneRix.Statistics.PAP;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// The CPAP sequence report part (written from its plugin, CPAPSequenceReportPartPlugin, and its editor,
    /// CPAPReportPartEditor, which saves CPAP.Resolution in cmH2O (1.0) and CPAP.MinimumSegmentDuration in minutes (5.0)):
    /// the CPAP pressure signal's levels in bed, rounded to the resolution and joined where
    /// touching at one level; segments shorter than the minimum are left out. A row per segment in time order: start
    /// ("_from_i"), pressure ("_pressure_i"), minutes ("_time_i"), AHI ("_ahi_i"), ODI ("_odi_i"), arousal index ("_ai_i").
    /// </summary>
    public class CPAPSequenceReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        protected readonly Detail detail = new Detail { Name = "detail" };

        public CPAPSequenceReportPart()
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

        /// <summary>The pressure segments (level, period) as the class describes them.</summary>
        internal List<Tuple<double, Period>> Segments()
        {
            var segments = new List<Tuple<double, Period>>();
            ISignal signal = SignalUtility.GetCPAPPressureSignal(Context.Workspace);
            if (signal == null)
                return segments;
            double resolution = Setting(CPAPReportPartEditor.Schema.Resolution, 1.0);
            TimeSpan minimum = TimeSpan.FromMinutes(Setting(CPAPReportPartEditor.Schema.MinimumSegmentDuration, 5.0));
            foreach (PapPeriod pap in PapStatisticsHelper.CalculateFromSignal(signal, StatsInPeriod.InBed.Periods.Content).OrderBy(p => p.Period.From))
            {
                double level = Math.Round(((CPapPeriod)pap).Pressure / resolution) * resolution;
                var last = segments.LastOrDefault();
                if (last != null && last.Item1 == level && last.Item2.To == pap.Period.From)
                    segments[segments.Count - 1] = Tuple.Create(level, new Period(last.Item2.From, pap.Period.To));
                else
                    segments.Add(Tuple.Create(level, pap.Period));
            }
            return segments.Where(s => s.Item2.Duration >= minimum).ToList();
        }

        private double Setting(string name, double unset)
        {
            return Context.Properties.ValueExists(name, typeof(double)) ? (double)Context.Properties[name] : unset;
        }

        /// <summary>Adds a row of the segment's or level's figures over the given statistics.</summary>
        protected void AddRow(int row, string key, string from, double level, IStatistics stats)
        {
            ApneaStatisticsReportPart.AddRow(detail, row, key, new[] { from, ReportFormat.Value(level), ReportFormat.DurationMinutes(stats.Periods.TotalDuration),
                ReportFormat.Index(stats.Markers[(Expression)Types.Apnea | (Expression)Types.Hypopnea].Periods.CountPerHour, false),
                ReportFormat.Index(stats.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, false),
                ReportFormat.Index(stats.Markers[Types.Arousal].Periods.CountPerHour, false) },
                new[] { "_from", "_pressure", "_time", "_ahi", "_odi", "_ai" });
        }

        protected virtual void OnReportStart(object sender, EventArgs e)
        {
            detail.Controls.Clear();
            List<Tuple<double, Period>> segments = Segments();
            for (int i = 0; i < segments.Count; i++)
                AddRow(i, "_" + i, segments[i].Item2.From.ToShortTimeString(), segments[i].Item1, StatsInPeriod.InBed[segments[i].Item2]);
            detail.Height = segments.Count * 0.2F;
        }
    }

    /// <summary>
    /// The CPAP summary report part (written from its plugin, CPAPSummaryReportPartPlugin, and the editor it
    /// shares with the sequence): the sequence's segments grouped by pressure level, a row per level in rising order over
    /// all its segments' time, field names as the sequence's keyed by row.
    /// </summary>
    public class CPAPSummaryReportPart : CPAPSequenceReportPart
    {
        protected override void OnReportStart(object sender, EventArgs e)
        {
            detail.Controls.Clear();
            var levels = Segments().GroupBy(s => s.Item1).OrderBy(g => g.Key).ToList();
            for (int i = 0; i < levels.Count; i++)
                AddRow(i, "_" + i, ReportFormat.Count(levels[i].Count()), levels[i].Key, StatsInPeriod.InBed[new Periods(levels[i].Select(s => s.Item2))]);
            detail.Height = levels.Count * 0.2F;
        }
    }

    /// <summary>The second CPAP sequence (its plugin differs only in ID and name): the same part.</summary>
    public class CPAPSequenceReportPart2 : CPAPSequenceReportPart
    {
    }

    /// <summary>The second CPAP summary (its plugin differs only in ID and name): the same part.</summary>
    public class CPAPSummaryReportPart2 : CPAPSummaryReportPart
    {
    }
}

namespace BraneRix.PSGReportParts.ApneaScreen
{
    /// <summary>
    /// The apnea-screen CPAP/BiPAP report part (written from its plugin, ApneaScreen's CPAPReportPartPlugin,
    /// which hands out no editor): the CPAP summary at the editor's defaults (1 cmH2O, 5 minutes).
    /// </summary>
    public class CPAPReportPart : CPAPSummaryReportPart
    {
    }
}
