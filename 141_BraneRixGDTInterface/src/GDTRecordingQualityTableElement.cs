/*
 * Writes one row each for the thorax, abdomen, airflow and oximeter signals. Each row gives the
 * share of the Sleep period in which that signal is not marked as artifact. The callbacks return a
 * raw double, and GetQualityValue turns it into text. A negative value stands for a signal the
 * workspace lacks and is shown as "NA". The table has no header row. Label and value widths are
 * fixed inside GetFormatedLine, not passed in as in the other tables.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Periods;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using static Lorvitor.ComponentModel.FullTypes;

namespace BraneRix.GDTInterface
{
    class GDTRecordingQualityTableElement : GDTTableElement
    {
        #region Nested
        /// <summary>
        /// Returns a number rather than text, so a missing signal can be signalled with -1 and
        /// formatted in one place.
        /// </summary>
        delegate double ExportDelegate(IStatistics statistics, IWorkspace workspace);
        #endregion

        #region Publics
        public GDTRecordingQualityTableElement() {
            Name  = "RecordingQuality";
            Label = Strings.RecordingQuality;
        }
        /// <summary>
        /// Methode that export the content of the table into the GDT file.
        /// </summary>
        /// <param name="file">The GDT file where the table is exported.</param>
        /// <param name="workspace">The workspace in which the data is avaliable.</param>
        public override void ExportTable(GDTFile file, IWorkspace workspace) {
            List<TableLine> tableItems = new List<TableLine>();
            tableItems.Add(new TableLine(Strings.ThoraxQuality, ExportThoraxQuality));
            tableItems.Add(new TableLine(Strings.GDT_AbdomenQuality, ExportAbdomenQuality));            
            tableItems.Add(new TableLine(Strings.GDT_AirflowQuality, ExportAirflowQuality));
            tableItems.Add(new TableLine(Strings.OximeterQuality, ExportOximeterQuality));

            // Rows are written in list order: thorax, abdomen, airflow, oximeter.
            StartTable(file);
            foreach(TableLine tableItem in tableItems){
                AddTableLine(file, GetFormatedLine(file, tableItem.Label, workspace, tableItem.Function));
            }
            EndTable(file);
        }
        #endregion
        #region Privates
        private double ExportThoraxQuality(IStatistics statistics, IWorkspace workspace) {
            ISignal signal = SignalUtility.GetThoraxSignal(workspace);
            return GetValidPeriodsRatio(signal, statistics);
        }
        private double ExportAbdomenQuality(IStatistics statistics, IWorkspace workspace) {
            ISignal signal = SignalUtility.GetAbdomenSignal(workspace);
            return GetValidPeriodsRatio(signal, statistics);
        }
        private double ExportAirflowQuality(IStatistics statistics, IWorkspace workspace) {
            ISignal signal = SignalUtility.GetAirflowSignal(workspace);
            return GetValidPeriodsRatio(signal, statistics);
        }
        private double ExportOximeterQuality(IStatistics statistics, IWorkspace workspace) {
            ISignal signal = SignalUtility.GetSaturationSignal(workspace);
            return GetValidPeriodsRatio(signal, statistics);
        }
        private string GetFormatedLine(GDTFile file, string valueLabel, IWorkspace workspace, ExportDelegate callback) {
            // Labels are padded to 28 characters and values to 16.
            int         offset   = 28;
            int         size     = 16;

            StringBuilder stringBuilder = new StringBuilder();    
            stringBuilder.Append(string.Format("{0,-"+offset.ToString()+"}", valueLabel));
            // The callback receives the in-analysis statistics unnarrowed. Narrowing to the Sleep
            // period happens in GetValidPeriodsRatio.
            stringBuilder.Append(string.Format("{0,-"+size.ToString()+"}", GetQualityValue(callback(workspace.Statistics.Active.InAnalysis, workspace))));
            return stringBuilder.ToString();
        }
        private string GetQualityValue(double quality) {
            // Any negative value shows "NA", though -1 is the only negative produced here.
            if(quality < 0) {
                return Strings.NA;
            }
            else {
                return ReportFormat.Percentage(quality, true);
            }
        }
        private double GetValidPeriodsRatio(ISignal signal, IStatistics statistics) {
            if(signal == null) {
                // -1 marks the missing signal so that GetQualityValue prints "NA" instead of a
                // percentage.
                return -1;
            }
            else {
                IStatistics sleepStatistics = statistics[Lorvitor.ParameterLibrary.Periods.NamedPeriods.Sleep];
                // Keeps the signal periods not marked as artifact and takes their duration
                // percentage against the Sleep-period statistics as reference. For example, 324
                // clean minutes in 360 minutes of sleep give a 90 percent share.
                return sleepStatistics.AsReference().Signal(signal)[!(Expression)Lorvitor.ComponentModel.FullTypes.Signal.Artifact].Periods.DurationPercentage;
            }
        }
        #endregion


        /// <summary>
        /// Pairs a row label with the callback that computes that signal's quality ratio.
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
