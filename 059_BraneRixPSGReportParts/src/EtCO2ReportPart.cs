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
    /// The EtCO2 overview report part (written from its plugin, EtCO2ReportPartPlugin): the end-tidal CO2
    /// signal over the time in bed, all, asleep and awake (keys All, Sleep, Wake): average ("_average"), median
    /// ("_median"), lowest ("_min") and highest ("_max"); "-" where the recording has no such signal or time.
    /// </summary>
    public class EtCO2ReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public EtCO2ReportPart()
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
            string[] names = { "_label", "_average", "_median", "_min", "_max" };
            ApneaStatisticsReportPart.AddRow(detail, 0, "", new[] { Strings.Report_EtCO2Overview, Strings.Average, "Median", Strings.Min, Strings.Max }, names);
            ISignal signal = SignalUtility.GetEtCO2Signal(Context.Workspace);
            IStatistics inBed = StatsInPeriod.InBed;
            var rows = new[] { Tuple.Create("All", inBed), Tuple.Create("Sleep", inBed[Types.Sleep & !(Expression)FullTypes.Sleep.Wake]),
                Tuple.Create("Wake", inBed[FullTypes.Sleep.Wake]) };
            for (int i = 0; i < rows.Length; i++)
            {
                ISignalStatistics values = signal != null && rows[i].Item2.Periods.Count > 0 ? rows[i].Item2.Signal(signal) : null;
                bool any = values != null && values.Periods.Count > 0;
                ApneaStatisticsReportPart.AddRow(detail, i + 1, rows[i].Item1, new[] { rows[i].Item1,
                    any ? ReportFormat.Value(values.Average) : "-", any ? ReportFormat.Value(values.Median) : "-",
                    any ? ReportFormat.Value(values.Min.Value) : "-", any ? ReportFormat.Value(values.Max.Value) : "-" }, names);
            }
            detail.Height = (rows.Length + 1) * 0.2F;
        }
    }
}
