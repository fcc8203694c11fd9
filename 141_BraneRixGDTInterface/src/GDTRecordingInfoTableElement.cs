/*
 * Writes three label and value rows: the recording start, the recording duration in minutes, and
 * the time in bed in minutes. Labels are padded to 34 characters and values to 20. Start and
 * duration are read from the workspace's recording. Time in bed is the total duration of the
 * in-analysis statistics after GetFormatedLine narrows them to the Sleep period. There is no
 * header row.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Periods;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.GDTInterface {
    class GDTRecordingInfoTableElement : GDTTableElement
    {
        #region Nested
        delegate string ExportDelegate(IWorkspace workspace, IStatistics statistics); 
        #endregion
        #region Publics
        public GDTRecordingInfoTableElement() {
            Name  = "RecordingInfo";
            Label = Strings.RecordingInformation;
        }
        /// <summary>
        /// Methode that export the content of the table into the GDT file.
        /// </summary>
        /// <param name="file">The GDT file where the table is exported.</param>
        /// <param name="workspace">The workspace in which the data is avaliable.</param>
        public override void ExportTable(GDTFile file, IWorkspace workspace) {
            int itemSize = 34;
            int columSize = 20;
            StartTable(file);
            // The three rows are written in a fixed order. Each call passes both the workspace and
            // the in-analysis statistics, because callbacks draw on one or the other.
            AddTableLine(file, GetFormatedLine(file, Strings.GDT_RecordingStartMin, workspace, workspace.Statistics.Active.InAnalysis, itemSize, columSize, ExportRecordingStart));
            AddTableLine(file, GetFormatedLine(file, Strings.RecordingDuration, workspace, workspace.Statistics.Active.InAnalysis, itemSize, columSize, ExportRecordingDuration));
            AddTableLine(file, GetFormatedLine(file, Strings.GDT_TimeInBedMin, workspace, workspace.Statistics.Active.InAnalysis, itemSize, columSize, ExportTimeInBed));
            EndTable(file);
        }
        #endregion
        #region Privates
        private string ExportRecordingStart(IWorkspace workspace, IStatistics statistics) {
            // The cell is whatever text StartTime's own ToString produces, with no ReportFormat
            // formatting.
            return workspace.Recording.StartTime.ToString();
        }
        private string ExportRecordingDuration(IWorkspace workspace, IStatistics statistics) {
            return ReportFormat.DurationMinutes(workspace.Recording.Duration,true);
        }
        private string ExportTimeInBed(IWorkspace workspace, IStatistics statistics) {
            // The statistics here are already narrowed to the Sleep period by GetFormatedLine, so
            // this value is the summed Sleep-period duration.
            return ReportFormat.DurationMinutes(statistics.Periods.TotalDuration,true);
        }
        private string GetFormatedLine(GDTFile file, string valueLabel, IWorkspace workspace, IStatistics statistics, int offset, int size, ExportDelegate callback) {
            // Every callback receives the Sleep-narrowed statistics, including those that read
            // only the workspace.
            IStatistics subStats = statistics[Lorvitor.ParameterLibrary.Periods.NamedPeriods.Sleep];
            StringBuilder stringBuilder = new StringBuilder();    
            stringBuilder.Append(string.Format("{0,-"+offset.ToString()+"}", valueLabel));
            stringBuilder.Append(string.Format("{0,-" + size.ToString() + "}", callback(workspace, subStats)));
            return stringBuilder.ToString();
        }
        #endregion
    }
}
