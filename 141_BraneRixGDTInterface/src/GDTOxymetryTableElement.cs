/*
 * Builds the oximetry table of the GDT export: a header row with an "All" and a "Supine" column,
 * then one row per SpO2, desaturation or pulse statistic. ExportTable pairs each row label with a
 * callback. GetFormatedLine calls that callback once per column, passing statistics narrowed to
 * the Sleep period and, for Supine, also to that position. The callbacks return an empty string
 * when the signal they need is missing. SpO2 readings are limited to above 50 and up to 100, and
 * pulse readings to above 20 and up to 200, before averages, minima or maxima are taken.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using static Lorvitor.ComponentModel.FullTypes;

namespace BraneRix.GDTInterface
{
    class GDTOxymetryTableElement : GDTTableElement
    {
        #region Nested
        /// <summary>
        /// Every row callback receives one column's statistics and both signals, so SpO2 rows and
        /// pulse rows can share one signature.
        /// </summary>
        delegate string ExportDelegate(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal); 
        #endregion

        #region Publics
        public GDTOxymetryTableElement() {
            Name    = "Oxymetry";
            Label   = Strings.Oximetry;
        }
        /// <summary>
        /// Methode that export the content of the table into the GDT file.
        /// </summary>
        /// <param name="file">The GDT file where the table is exported.</param>
        /// <param name="workspace">The workspace in which the data is avaliable.</param>
        public override void ExportTable(GDTFile file, IWorkspace workspace) {
            List<Expression> eventTypes = new List<Expression>();
            List<string>     columHeaders = new List<string>();
            List<TableLine>  tableItems = new List<TableLine>();
            // The null entry means "no extra filter" and produces the All column. eventTypes and
            // columHeaders must stay in the same order, because values are written by position
            // under the headers.
            eventTypes.Add((Expression)null);
            eventTypes.Add(Position.Supine);
            columHeaders.Add(Strings.All);
            columHeaders.Add(Strings.Supine);
            tableItems.Add(new TableLine(Strings.GDT_AverageSpo2,ExportAverageSpO2));
            tableItems.Add(new TableLine(Strings.GDT_BaselineSpo2,ExportBaselineSpO2));
            tableItems.Add(new TableLine(Strings.GDT_LowestSpo2,ExportLowestSpO2));
            tableItems.Add(new TableLine(Strings.GDT_Spo2_95_m,ExportSpO2Below95Minutes));
            tableItems.Add(new TableLine(Strings.GDT_Spo2_95_p,ExportSpO2Below95Percentage));
            tableItems.Add(new TableLine(Strings.GDT_Spo2_90_m,ExportSpO2Below90Minutes));
            tableItems.Add(new TableLine(Strings.GDT_Spo2_90_p,ExportSpO2Below90Percentage));
			tableItems.Add(new TableLine(Strings.GDT_Spo2_85_m,ExportSpO2Below85Minutes));
            tableItems.Add(new TableLine(Strings.GDT_Spo2_85_p,ExportSpO2Below85Percentage));
            tableItems.Add(new TableLine(Strings.GDT_Spo2_80_m,ExportSpO2Below80Minutes));
            tableItems.Add(new TableLine(Strings.GDT_Spo2_80_p,ExportSpO2Below80Percentage));
            tableItems.Add(new TableLine(Strings.GDT_Desaturations,ExportDesaturationCount));            
            tableItems.Add(new TableLine(Strings.GDT_AverageLowDesat,ExportAverageLowDesat));
            tableItems.Add(new TableLine(Strings.GDT_LowestDesat,ExportLowestDesat));
            tableItems.Add(new TableLine(Strings.GDT_AverageDesatDrop,ExportAverageDesatDrop));
            tableItems.Add(new TableLine(Strings.GDT_LargestDesatDrop,ExportLargestDesatDrop));
            tableItems.Add(new TableLine(Strings.GDT_AveragePulse,ExportAveragePulse));
            tableItems.Add(new TableLine(Strings.GDT_HighestPulse,ExportHighestPulse));
            tableItems.Add(new TableLine(Strings.GDT_LowestPulse,ExportLowestPulse));
             

            // The label column is padded to 34 characters and each value column to 10. Both are
            // also passed to GetTableHeader so that headers line up with the values.
            int itemSize = 34;
            int columSize = 10;
            StartTable(file);
            AddTableLine(file, GetTableHeader(itemSize, columSize, columHeaders));
            // Either signal may be null if the workspace lacks it. The callbacks check this
            // themselves instead of the row being skipped.
            ISignal spO2Signal  = SignalUtility.GetSaturationSignal(workspace);
            ISignal pulseSignal = SignalUtility.GetPulseSignal(workspace);
            foreach(TableLine tableItem in tableItems) {
                AddTableLine(file, GetFormatedLine(file, eventTypes, tableItem.Label, workspace.Statistics.Active.InAnalysis, spO2Signal, pulseSignal, itemSize, columSize, tableItem.Function));
            }
            EndTable(file);
        }
        #endregion
        #region Privates
        /// <summary>
        /// Exports the average SpO2 value recorded.
        /// </summary>
        /// <param name="statistics">The statistics for which the value is exported.</param>
        private string ExportAverageSpO2(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            if(spO2Signal == null) {
                return String.Empty;
            }
            return ReportFormat.Value(GetSPO2Stat(statistics,spO2Signal).Average);
        }
        private string ExportBaselineSpO2(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            if(spO2Signal == null) {
                return String.Empty;
            }
            // Each desaturation marker period is widened by 40 seconds on both sides, and the
            // result is inverted within the enclosing span of the statistics' periods. This leaves
            // only the time away from any desaturation, and its average SpO2 is the baseline. For
            // example, a drop from 10:00 to 10:30 excludes 9:20 to 11:10.
            Periods baseline = statistics[OxygenSaturation.Drop].ExpandMarkerPeriodsBy(TimeSpan.FromSeconds(40)).Periods.Content.Inverted(statistics.Periods.Content.Enclosing);
            return ReportFormat.Value(GetSPO2Stat(statistics[baseline],spO2Signal).Average);
        }
        /// <summary>
        /// Exports the lowest SpO2 value recorded.
        /// </summary>
        private string ExportLowestSpO2(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            if(spO2Signal == null) {
                return String.Empty;
            }
            // This is the minimum of the range-filtered SpO2 only, so readings of 50 or below
            // never count as the lowest value.
            return ReportFormat.Value(GetSPO2Stat(statistics,spO2Signal).Min.Value);
        }
        /// <summary>
        /// Exports the duration of the valid SpO2 signal below 95.
        /// </summary>
        private string ExportSpO2Below95Minutes(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            return GetSpo2Below(95, statistics, spO2Signal, false);
        }
        /// <summary>
        /// Exports the percentage of the valid SpO2 signal that is below 95.
        /// </summary>
        private string ExportSpO2Below95Percentage(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            return GetSpo2Below(95, statistics, spO2Signal, true);
        }
        private string ExportSpO2Below90Minutes(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            return GetSpo2Below(90, statistics, spO2Signal, false);
        }
        private string ExportSpO2Below90Percentage(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            return GetSpo2Below(90, statistics, spO2Signal, true);
        }
        private string ExportSpO2Below85Minutes(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            return GetSpo2Below(85, statistics, spO2Signal, false);
        }
        private string ExportSpO2Below85Percentage(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            return GetSpo2Below(85, statistics, spO2Signal, true);
        }
        private string ExportSpO2Below80Minutes(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            return GetSpo2Below(80, statistics, spO2Signal, false);
        }
        private string ExportSpO2Below80Percentage(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            return GetSpo2Below(80, statistics, spO2Signal, true);
        }
        /// <summary>
        /// Exports the number of desaturations recorded.
        /// </summary>
        /// <param name="statistics">The statistics for which the value is exported.</param>
        private string ExportDesaturationCount(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            // Counts the desaturation marker periods directly, so this row needs no SpO2 signal
            // and has no null check.
            return ReportFormat.Value(statistics.Markers[OxygenSaturation.Drop].Periods.Count);
        }
        private string ExportAverageLowDesat(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            if(spO2Signal == null) {
                return String.Empty;
            }
            // Restricts the filtered SpO2 to desaturation periods and averages the minimum of each
            // epoch there.
            return ReportFormat.Value(GetSPO2Stat(statistics[OxygenSaturation.Drop],spO2Signal).Epochs.Average(x => x.Min));
        }
        private string ExportLowestDesat(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            if(spO2Signal == null) {
                return String.Empty;
            }
            return ReportFormat.Value(GetSPO2Stat(statistics[OxygenSaturation.Drop],spO2Signal).Epochs.Min(x => x.Min));
        }
        private string ExportAverageDesatDrop(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            if(spO2Signal == null) {
                return String.Empty;
            }
            // PeakToPeak is taken per epoch within the desaturation periods. The average row and
            // the largest row below differ only in Average versus Max over the same epochs.
            return ReportFormat.Value(GetSPO2Stat(statistics[OxygenSaturation.Drop],spO2Signal).Epochs.Average(x => x.PeakToPeak));
        }
        private string ExportLargestDesatDrop(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            if(spO2Signal == null) {
                return String.Empty;
            }
            return ReportFormat.Value(GetSPO2Stat(statistics[OxygenSaturation.Drop],spO2Signal).Epochs.Max(x => x.PeakToPeak));
        }
        private string ExportAveragePulse(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            if(pulseSignal == null) {
                return String.Empty;
            }
            return ReportFormat.Value(GetPulseStat(statistics,pulseSignal).Average);
        }
        private string ExportHighestPulse(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            if(pulseSignal == null) {
                return String.Empty;
            }
            return ReportFormat.Value(GetPulseStat(statistics,pulseSignal).Max.Value);
        }
        private string ExportLowestPulse(IStatistics statistics, ISignal spO2Signal, ISignal pulseSignal) {
            if(pulseSignal == null) {
                return String.Empty;
            }
            return ReportFormat.Value(GetPulseStat(statistics,pulseSignal).Min.Value);
        }
        /// <summary>
        /// Keeps only the filtered SpO2 strictly below the threshold and sums its duration. The
        /// percentage divides by the total duration of the column's statistics, not by the valid
        /// SpO2 time. For example, 30 minutes below 90 in 400 minutes gives 7.5 percent before
        /// ReportFormat formats it.
        /// </summary>
        private string GetSpo2Below(double threshold, IStatistics statistics, ISignal spO2Signal, bool percentage) {
            if(spO2Signal == null) {
                return String.Empty;
            }
            ISignalStatistics spo2Stats = GetSPO2Stat(statistics,spO2Signal);
            ISignalStatistics spo2Below = spo2Stats[x => x < threshold];
            if(percentage) {
                return ReportFormat.PercentageOf(spo2Below.Periods.TotalDuration, statistics.Periods.TotalDuration,true);
            }
            else {
                return ReportFormat.DurationMinutes(spo2Below.Periods.TotalDuration,true);
            }
        }
        private ISignalStatistics GetSPO2Stat(IStatistics statistics, ISignal spO2Signal) {
            // The lower bound is exclusive and the upper bound inclusive: 50 is dropped and 100 is
            // kept.
            return statistics.Signal(spO2Signal)[x => x>50 && x <= 100];
        }
        private ISignalStatistics GetPulseStat(IStatistics statistics, ISignal pulseSignal) {
            // The same bounds rule applies to pulse: 20 is dropped and 200 is kept.
            return statistics.Signal(pulseSignal)[x => x>20 && x <= 200];
        }
        private string GetFormatedLine(GDTFile file, List<Expression> eventTypes, string valueLabel, IStatistics statistics, ISignal spo2Signal, ISignal pulseSignal, int offset, int size, ExportDelegate callback) {
            // Starts as the sleep-only statistics used for the null (All) entry.
            IStatistics subStats = statistics[Lorvitor.ParameterLibrary.Periods.NamedPeriods.Sleep];
            StringBuilder stringBuilder = new StringBuilder();    
            // The format string is built at run time, for example "{0,-34}". It left-aligns and
            // pads the label but does not shorten a longer label.
            stringBuilder.Append(string.Format("{0,-"+offset.ToString()+"}", valueLabel));
            foreach(Expression eventType in eventTypes) {
                if(eventType != null) {
                    // Each filter is applied to the sleep statistics afresh, not to the previous
                    // subStats. Because subStats is only reassigned for non-null entries, the null
                    // entry yields the plain sleep statistics only while it comes first, as it
                    // does in ExportTable.
                    subStats = statistics[Lorvitor.ParameterLibrary.Periods.NamedPeriods.Sleep][eventType];
                }
                stringBuilder.Append(string.Format("{0,-" + size.ToString() + "}", callback(subStats,spo2Signal,pulseSignal)));
            }
            return stringBuilder.ToString();
        }
        #endregion


        /// <summary>
        /// Pairs a row label with the callback that produces that row's cell for each column.
        /// </summary>
        private class TableLine
        {
            #region Publics
            public TableLine(string label, ExportDelegate function) {
                Label    = label;
                Function = function;
            }
            #endregion
            #region Properties
            public string Label {
                get;
                private set;
            }
            public ExportDelegate Function {
                get;
                private set;
            }
            #endregion
        }
    }
}
