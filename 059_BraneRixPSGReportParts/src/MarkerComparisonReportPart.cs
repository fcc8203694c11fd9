/*
 * Compares two scorings of the open recording, a subject and a reference, and hands the result to
 * a sub-report as a table. When the detail section formats, the part opens both scorings by the
 * names held in workspace properties and builds analysis-period statistics for each. It then fills
 * a five-column DataTable, first with time totals and then with count, index and, in verbose mode,
 * duration rows for each event type. Every row holds the subject value, the reference value,
 * reference minus subject, and that difference as a fraction of the reference. Context must be
 * assigned before the report formats.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.Statistics;
using BraneRix.CommonStrings;
using Lorvitor.ParameterLibrary.Periods;
using BraneRix.ReportEngine;

namespace BraneRix.PSGReportParts
{
    public class MarkerComparisonReportPart : DataDynamics.ActiveReports.ActiveReport, IReportPart, IReportPeriodsProvider
	{
        /// <summary>
        /// Backing field of Context; detail_Format reads it both directly and through the property,
        /// so the two always refer to the same object.
        /// </summary>
        IReportContext _context;
        Dictionary<string, string> _typeToShortLabel = new Dictionary<string, string>();
        /// <summary>
        /// Both scoring names are read from workspace properties only while they are empty, so once
        /// a name is found it is kept for later formats of this instance.
        /// </summary>
        string _subjectScoringName;
        string _referenceScoringName;

        /// <summary>
        /// Updated only when the context holds a bool "Verbose" property; otherwise it keeps its
        /// last value, which starts as false. It decides whether the extra time, position and
        /// duration rows are added.
        /// </summary>
        bool _verbose;

        private DataDynamics.ActiveReports.Detail detail;
        private System.ComponentModel.IContainer components;
        private DataDynamics.ActiveReports.Field field1;
        private DataDynamics.ActiveReports.Field field2;
        private DataDynamics.ActiveReports.Label _epochComparisonSummaryHeaderLAbel;
        private DataDynamics.ActiveReports.Line line1;
        private DataDynamics.ActiveReports.SubReport _subReport1;

        public MarkerComparisonReportPart()
		{
			InitializeComponent();

            // Runs after InitializeComponent so the localized title replaces the designer's fixed
            // text.
            _epochComparisonSummaryHeaderLAbel.Text = Strings.Report_MarkerComparison;
            detail.Controls.UpdateTranslations();
		}

        public bool KeepWithNext
        {
            get { return false; }
        }

        /// <summary>
        /// Wired to detail.Format in InitializeComponent and rebuilds the whole table each time it
        /// fires. With no recording open, nothing is computed and the sub-report keeps whatever
        /// report it had, which is none at first.
        /// </summary>
        private void detail_Format(object sender, System.EventArgs e)
        {
            if (Context.Workspace.Recording != null)
            {
                if (Context.Properties.ValueExists("Verbose", typeof(bool)))
                {
                    _verbose = (bool)Context.Properties["Verbose"];
                }

                // Stretches the rule under the title to the report's print width, replacing the
                // designer width of 6.5.
                line1.Width = PrintWidth;

                // A missing property yields an empty name, which is then looked up again on the
                // next format.
                if (String.IsNullOrEmpty(_subjectScoringName))
                    _subjectScoringName = _context.Workspace.Properties.GetStringValue("SubjectScoring", String.Empty);

                if (String.IsNullOrEmpty(_referenceScoringName))
                    _referenceScoringName = _context.Workspace.Properties.GetStringValue("ReferenceScoring", String.Empty);

                var subjectScoringGroup = _context.Workspace.Recording.Scorings.Groups.Open(_subjectScoringName);
                var referenceScoringGroup = _context.Workspace.Recording.Scorings.Groups.Open(_referenceScoringName);

                var subjectQuery = _context.Workspace.Recording.Scorings.Queries.Open(subjectScoringGroup);
                var referenceQuery = _context.Workspace.Recording.Scorings.Queries.Open(referenceScoringGroup);

                // The newer statistics take the recording's period handler (which holds its upright setting), as StatisticsManager does.
                var subjectStatistics = new Statistics.Statistics(
                    subjectQuery, _context.Workspace.Recording.Signals, _context.Workspace.Recording.PeriodHandler, Context.Period, null)[NamedPeriods.Analysis];
                var referenceStatistics = new Statistics.Statistics(
                    referenceQuery, _context.Workspace.Recording.Signals, _context.Workspace.Recording.PeriodHandler, Context.Period, null)[NamedPeriods.Analysis];

                // Both StatsInPeriod objects are built over this one enclosing span taken from the
                // signals' periods, so subject and reference cover the same time.
                var whole = Days.From(_context.Workspace.Recording.Signals.ToPeriods()).Enclosing;

                var subjectPeriods = new StatsInPeriod(subjectStatistics, whole);
                var referencePeriods = new StatsInPeriod(referenceStatistics, whole);

                // PopulateRow and InvalidateRow write cells by these exact column names, so a
                // rename must be made in all three places.
                DataSet set = new DataSet();
                DataTable table = set.Tables.Add("Data");
                table.Columns.Add("Description");
                table.Columns.Add("Subj");
                table.Columns.Add("Ref");
                table.Columns.Add("Diff");
                table.Columns.Add("PDiff");

                // The order of these calls is the row order of the table: time rows first, then
                // each event group in turn.
                GenerateTimeDiffStatisitcs(subjectPeriods, referencePeriods, table);
                // The two casts let the | operator join apnea and hypopnea into one expression, so
                // this group counts both types together.
                GenerateEventDiffStatistics_Detailed((Expression)Types.Apnea | (Expression)Types.Hypopnea, Strings.Report_AplusH, table, subjectPeriods, referencePeriods);
                GenerateEventDiffStatistics_Detailed(Types.Apnea, Strings.Apnea, table, subjectPeriods, referencePeriods);
                GenerateEventDiffStatistics_Detailed(Types.Hypopnea, Strings.Hypopnea, table, subjectPeriods, referencePeriods);
                GenerateEventDiffStatistics_Detailed(Types.Arousal, Strings.Report_Arousal, table, subjectPeriods, referencePeriods);

                GenerateEventDiffStatistics_Detailed(FullTypes.OxygenSaturation.Drop, Strings.Desat, table, subjectPeriods, referencePeriods);

                GenerateEventDiffStatistics_Detailed(FullTypes.Apnea.Obstructive, Strings.OA, table, subjectPeriods, referencePeriods);
                GenerateEventDiffStatistics_Detailed(FullTypes.Apnea.Mixed, Strings.MA, table, subjectPeriods, referencePeriods);
                GenerateEventDiffStatistics_Detailed(FullTypes.Apnea.Central, Strings.CA, table, subjectPeriods, referencePeriods);

                GenerateEventDiffStatistics_Detailed(FullTypes.Hypopnea.Obstructive, Strings.OH, table, subjectPeriods, referencePeriods);
                GenerateEventDiffStatistics_Detailed(FullTypes.Hypopnea.Central, Strings.CH, table, subjectPeriods, referencePeriods);

                GenerateEventDiffStatistics_Detailed(FullTypes.Arousal.Respiratory, Strings.RERA, table, subjectPeriods, referencePeriods);
                GenerateEventDiffStatistics_Detailed(FullTypes.Arousal.Spontaneous, Strings.SpontArousal, table, subjectPeriods, referencePeriods);
                GenerateEventDiffStatistics_Detailed(FullTypes.Arousal.LimbMovement, Strings.LMArousal, table, subjectPeriods, referencePeriods);

                // A new sub-report is built on every format and receives the context properties
                // plus the freshly filled table as its data source.
                MarkerComparisonSubReportPart report = new MarkerComparisonSubReportPart(this.Context.Properties);
                report.DataSource = table;
                _subReport1.Report = report;
            }
        }

        /// <summary>
        /// Always adds in-bed time and total analysis time. Verbose mode adds movement time,
        /// measured in bed, and one row per body position, measured within analysis time.
        /// </summary>
        void GenerateTimeDiffStatisitcs(StatsInPeriod subjectPeriods, StatsInPeriod referencePeriods, DataTable table)
        {
            TimePeriodDiff(Strings.Parameter_IndexTime, subjectPeriods.InBed.Periods.TotalDuration, referencePeriods.InBed.Periods.TotalDuration, table);
            TimePeriodDiff(Strings.Report_TotalAnalysisTime, subjectPeriods.InAnalysis.Periods.TotalDuration, referencePeriods.InAnalysis.Periods.TotalDuration, table);
            if (_verbose)
            {
                TimePeriodDiff(Strings.Report_MovementTime, subjectPeriods.InBed[FullTypes.Activity.Movement].Periods.TotalDuration, referencePeriods.InBed[FullTypes.Activity.Movement].Periods.TotalDuration, table);
                TimePeriodDiff(Strings.Report_SupineTime, subjectPeriods.InAnalysis[FullTypes.Position.Supine].Periods.TotalDuration, referencePeriods.InAnalysis[FullTypes.Position.Supine].Periods.TotalDuration, table);
                TimePeriodDiff(Strings.Report_NonSupineTime, subjectPeriods.InAnalysis[FullTypes.Position.NonSupine].Periods.TotalDuration, referencePeriods.InAnalysis[FullTypes.Position.NonSupine].Periods.TotalDuration, table);
                TimePeriodDiff(Strings.Report_LeftTime, subjectPeriods.InAnalysis[FullTypes.Position.Left].Periods.TotalDuration, referencePeriods.InAnalysis[FullTypes.Position.Left].Periods.TotalDuration, table);
                TimePeriodDiff(Strings.Report_RightTime, subjectPeriods.InAnalysis[FullTypes.Position.Right].Periods.TotalDuration, referencePeriods.InAnalysis[FullTypes.Position.Right].Periods.TotalDuration, table);
                TimePeriodDiff(Strings.Report_ProneTime, subjectPeriods.InAnalysis[FullTypes.Position.Prone].Periods.TotalDuration, referencePeriods.InAnalysis[FullTypes.Position.Prone].Periods.TotalDuration, table);
                TimePeriodDiff(Strings.Report_UprightTime, subjectPeriods.InAnalysis[FullTypes.Position.Upright].Periods.TotalDuration, referencePeriods.InAnalysis[FullTypes.Position.Upright].Periods.TotalDuration, table);
                TimePeriodDiff(Strings.Report_UnknownTime, subjectPeriods.InAnalysis[FullTypes.Position.Unknown].Periods.TotalDuration, referencePeriods.InAnalysis[FullTypes.Position.Unknown].Periods.TotalDuration, table);
                // Both columns of this row come from the workspace's recording statistics rather
                // than from either scoring, so subject and reference show the same value and a
                // difference of zero.
                TimePeriodDiff(Strings.Report_InvalidTime, _context.Workspace.Statistics.RecordingStats[FullTypes.Signal.Invalid].Periods.TotalDuration, _context.Workspace.Statistics.RecordingStats[FullTypes.Signal.Invalid].Periods.TotalDuration, table);
            }
        }

        /// <summary>
        /// All event rows are measured within in-bed time. Without verbose mode each event group
        /// gives two rows, a total count and a total index. Verbose mode gives fifteen: count and
        /// index for total, supine and non-supine, then average, longest and shortest duration for
        /// each of the same three filters.
        /// </summary>
        private void GenerateEventDiffStatistics_Detailed(Expression events, string desription, DataTable table, StatsInPeriod subjectPeriods, StatsInPeriod referencePeriods)
        {
            var s = subjectPeriods.InBed;
            var r = referencePeriods.InBed;
            CountDiff(events, desription, table, s, r, null, Strings.Total);
            if (_verbose)
            {
                CountDiff(events, desription, table, s, r, FullTypes.Position.Supine, Strings.Supine);
                CountDiff(events, desription, table, s, r, FullTypes.Position.NonSupine, Strings.NonSupine);
            }
            IndexDiff(events, desription, table, s, r, null, Strings.Total);
            if (_verbose)
            {
                IndexDiff(events, desription, table, s, r, FullTypes.Position.Supine, Strings.Supine);
                IndexDiff(events, desription, table, s, r, FullTypes.Position.NonSupine, Strings.NonSupine);

                DurationSecondsDiff(events, desription, table, s, r, null, Strings.Total, 0);
                DurationSecondsDiff(events, desription, table, s, r, FullTypes.Position.Supine, Strings.Supine, 0);
                DurationSecondsDiff(events, desription, table, s, r, FullTypes.Position.NonSupine, Strings.NonSupine, 0);

                DurationSecondsDiff(events, desription, table, s, r, null, Strings.Total, 1);
                DurationSecondsDiff(events, desription, table, s, r, FullTypes.Position.Supine, Strings.Supine, 1);
                DurationSecondsDiff(events, desription, table, s, r, FullTypes.Position.NonSupine, Strings.NonSupine, 1);

                DurationSecondsDiff(events, desription, table, s, r, null, Strings.Total, 2);
                DurationSecondsDiff(events, desription, table, s, r, FullTypes.Position.Supine, Strings.Supine, 2);
                DurationSecondsDiff(events, desription, table, s, r, FullTypes.Position.NonSupine, Strings.NonSupine, 2);
            }
        }

        /// <summary>
        /// There is no try block here, unlike the event rows. With a zero reference duration the
        /// double division gives NaN or infinity instead of throwing. Example: subject 400 min and
        /// reference 420 min give a difference of 20, shown with no decimals, and a fraction of
        /// 20/420 ≈ 0.048.
        /// </summary>
        void TimePeriodDiff(string label, TimeSpan subjectDuration, TimeSpan referenceDuration, DataTable table)
        {
            var diff = referenceDuration - subjectDuration;
            PopulateRow(label, table, ReportFormat.DurationMinutes(subjectDuration, false), ReportFormat.DurationMinutes(referenceDuration, false), diff.TotalMinutes.ToString("f0"), ReportFormat.PercentageCellAny(diff.TotalSeconds / referenceDuration.TotalSeconds));
        }

        /// <summary>
        /// The method argument selects the statistic: 0 is average, 1 is longest and 2 is shortest.
        /// Any other value adds no suffix and leaves both durations at zero.
        /// </summary>
        private void DurationSecondsDiff(Expression events, string desription, DataTable table, IStatistics subjectStats, IStatistics referenceStats, Expression filter, string filterLabel, int method)
        {
            switch (method)
            {
                // The statistic name is appended before CreateDescrition runs, giving labels of
                // the form "<event>, <statistic> <Duration>, <filter label>".
                case 0: desription += ", " + Strings.Average; break;
                case 1: desription += ", " + Strings.Longest; break;
                case 2: desription += ", " + Strings.Shortest; break;
            }
            desription = CreateDescrition(desription, Strings.Duration, filterLabel);

            // A null filter means no position restriction. The filter indexers run outside the try
            // block, so an exception there reaches the caller instead of producing an undefined
            // row.
            if (filter != null) subjectStats = subjectStats[filter];
            if (filter != null) referenceStats = referenceStats[filter];

            // Any exception while reading or formatting the values turns this into a row of
            // undefined cells, so the row is still present.
            try
            {
                TimeSpan r = TimeSpan.Zero;
                TimeSpan s = TimeSpan.Zero;
                switch (method)
                {
                    case 0:
                        r = referenceStats.Markers[events].Periods.AverageDuration;
                        s = subjectStats.Markers[events].Periods.AverageDuration;
                        break;
                    case 1:
                        r = referenceStats.Markers[events].Periods.LongestDuration;
                        s = subjectStats.Markers[events].Periods.LongestDuration;
                        break;
                    case 2:
                        r = referenceStats.Markers[events].Periods.ShortestDuration;
                        s = subjectStats.Markers[events].Periods.ShortestDuration;
                        break;
                }

                var diff = r - s;
                // TotalSeconds is a double, so a zero reference duration gives NaN or infinity
                // here rather than an exception.
                var pDiff = diff.TotalSeconds / r.TotalSeconds;

                PopulateRow(
                    desription, table,
                    ReportFormat.DurationSeconds(s, true), ReportFormat.DurationSeconds(r, true), ReportFormat.DurationSeconds(diff, true), ReportFormat.PercentageCellAny(pDiff));
            }
            catch
            {
                InvalidateRow(desription, table);
            }
        }

        /// <summary>
        /// Builds "&lt;description&gt; &lt;operation&gt;" and adds ", &lt;filter label&gt;" only
        /// when the label is non-empty. Callers pass Strings.Total for unfiltered rows, so those
        /// rows still end in the total label.
        /// </summary>
        string CreateDescrition(string desription, string operation, string filterLabel)
        {
            return desription + " " + operation + (String.IsNullOrEmpty(filterLabel) ? String.Empty : ", " + filterLabel);
        }

        /// <summary>
        /// Compares events per hour, which come from Periods.CountPerHour on each side.
        /// </summary>
        private void IndexDiff(Expression events, string desription, DataTable table, IStatistics subjectStats, IStatistics referenceStats, Expression filter, string filterLabel)
        {
            desription = CreateDescrition(desription, Strings.Index, filterLabel);

            if (filter != null) subjectStats = subjectStats[filter];
            if (filter != null) referenceStats = referenceStats[filter];

            try
            {
                double s = subjectStats.Markers[events].Periods.CountPerHour;
                double r = referenceStats.Markers[events].Periods.CountPerHour;

                var diff = r - s;
                // Double division, so a zero reference index gives infinity, or NaN when both are
                // zero, instead of throwing.
                var pDiff = diff / r;

                PopulateRow(
                    desription, table,
                    ReportFormat.Index(s, false), ReportFormat.Index(r, false), ReportFormat.Index(diff, false), ReportFormat.PercentageCellAny(pDiff));
            }
            catch
            {
                InvalidateRow(desription, table);
            }
        }

        /// <summary>
        /// Compares plain event counts. The difference keeps its sign and goes to CountAny, while
        /// the two raw counts go to Count.
        /// </summary>
        private void CountDiff(Expression events, string desription, DataTable table, IStatistics subjectStats, IStatistics referenceStats, Expression filter, string filterLabel)
        {
            desription = CreateDescrition(desription, Strings.Count, filterLabel);

            if (filter != null) subjectStats = subjectStats[filter];
            if (filter != null) referenceStats = referenceStats[filter];

            try
            {
                int s = subjectStats.Markers[events].Periods.Count;
                int r = referenceStats.Markers[events].Periods.Count;

                var diff = r - s;
                // The casts keep the division from truncating to an integer. Example: subject 30
                // and reference 40 give a difference of 10 and 10/40 = 0.25. A zero reference
                // gives infinity or NaN, not DivideByZeroException.
                var pDiff = (double)diff / (double)r;

                PopulateRow(
                    desription, table,
                    ReportFormat.Count(s), ReportFormat.Count(r), ReportFormat.CountAny(diff), ReportFormat.PercentageCellAny(pDiff));
            }
            catch
            {
                InvalidateRow(desription, table);
            }
        }

        /// <summary>
        /// Same row shape as PopulateRow, but with ReportFormat.Undefined in all four value cells.
        /// </summary>
        void InvalidateRow(string desription, DataTable table)
        {
            var row = table.NewRow();
            row["Description"] = desription;
            row["Subj"] = ReportFormat.Undefined;
            row["Ref"] = ReportFormat.Undefined;
            row["Diff"] = ReportFormat.Undefined;
            row["PDiff"] = ReportFormat.Undefined;
            table.Rows.Add(row);
        }

        /// <summary>
        /// Appends one row of text that is already formatted, so the sub-report receives only
        /// strings.
        /// </summary>
        void PopulateRow(string desription, DataTable table, string subj, string refe, string diff, string pdiff)
        {
            var row = table.NewRow();
            row["Description"] = desription;
            row["Subj"] = subj;
            row["Ref"] = refe;
            row["Diff"] = diff;
            row["PDiff"] = pdiff;
            table.Rows.Add(row);
        }
	
        #region IReportPart Members

        public StatsInPeriod StatsInPeriod
        {
            get;
            set;
        }

        /// <summary>
        /// Must be set before the detail section formats, because detail_Format dereferences it
        /// without a null check.
        /// </summary>
        public IReportContext Context
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }

        #endregion

        #region ReportHandlers
        private void EpochComparisonReportPart_ReportStart(object sender, EventArgs e)
        {
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region ActiveReport Designer generated code
        /// <summary>
        /// Lays out the detail section as the title label at the top, the rule at 0.25 and the
        /// sub-report at 0.3125, and attaches detail_Format to the section's Format event.
        /// </summary>
        private void InitializeComponent()
        {
            this.detail = new DataDynamics.ActiveReports.Detail();
            this._epochComparisonSummaryHeaderLAbel = new DataDynamics.ActiveReports.Label();
            this.line1 = new DataDynamics.ActiveReports.Line();
            this._subReport1 = new DataDynamics.ActiveReports.SubReport();
            this.field1 = new DataDynamics.ActiveReports.Field();
            this.field2 = new DataDynamics.ActiveReports.Field();
            ((System.ComponentModel.ISupportInitialize)(this._epochComparisonSummaryHeaderLAbel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._epochComparisonSummaryHeaderLAbel,
            this.line1,
            this._subReport1});
            this.detail.Height = 0.5625F;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.detail_Format);
            // 
            // _epochComparisonSummaryHeaderLAbel
            // 
            this._epochComparisonSummaryHeaderLAbel.Border.BottomColor = System.Drawing.Color.Black;
            this._epochComparisonSummaryHeaderLAbel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochComparisonSummaryHeaderLAbel.Border.LeftColor = System.Drawing.Color.Black;
            this._epochComparisonSummaryHeaderLAbel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochComparisonSummaryHeaderLAbel.Border.RightColor = System.Drawing.Color.Black;
            this._epochComparisonSummaryHeaderLAbel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochComparisonSummaryHeaderLAbel.Border.TopColor = System.Drawing.Color.Black;
            this._epochComparisonSummaryHeaderLAbel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochComparisonSummaryHeaderLAbel.Height = 0.25F;
            this._epochComparisonSummaryHeaderLAbel.HyperLink = null;
            this._epochComparisonSummaryHeaderLAbel.Left = 0F;
            this._epochComparisonSummaryHeaderLAbel.Name = "_epochComparisonSummaryHeaderLAbel";
            this._epochComparisonSummaryHeaderLAbel.Style = "ddo-char-set: 0; font-size: 14.25pt; vertical-align: bottom; ";
            this._epochComparisonSummaryHeaderLAbel.Text = "Marker Comparison";
            this._epochComparisonSummaryHeaderLAbel.Top = 0F;
            this._epochComparisonSummaryHeaderLAbel.Width = 5.9375F;
            // 
            // line1
            // 
            this.line1.Border.BottomColor = System.Drawing.Color.Black;
            this.line1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line1.Border.LeftColor = System.Drawing.Color.Black;
            this.line1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line1.Border.RightColor = System.Drawing.Color.Black;
            this.line1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line1.Border.TopColor = System.Drawing.Color.Black;
            this.line1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line1.Height = 0F;
            this.line1.Left = 0F;
            this.line1.LineWeight = 1F;
            this.line1.Name = "line1";
            this.line1.Top = 0.25F;
            this.line1.Width = 6.5F;
            this.line1.X1 = 6.5F;
            this.line1.X2 = 0F;
            this.line1.Y1 = 0.25F;
            this.line1.Y2 = 0.25F;
            // 
            // _subReport1
            // 
            this._subReport1.Border.BottomColor = System.Drawing.Color.Black;
            this._subReport1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._subReport1.Border.LeftColor = System.Drawing.Color.Black;
            this._subReport1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._subReport1.Border.RightColor = System.Drawing.Color.Black;
            this._subReport1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._subReport1.Border.TopColor = System.Drawing.Color.Black;
            this._subReport1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._subReport1.CloseBorder = false;
            this._subReport1.Height = 0.1875F;
            this._subReport1.Left = 0F;
            this._subReport1.Name = "_subReport1";
            this._subReport1.Report = null;
            this._subReport1.ReportName = "";
            this._subReport1.Top = 0.3125F;
            this._subReport1.Width = 7.125F;
            // 
            // field1
            // 
            this.field1.DefaultValue = null;
            this.field1.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
            this.field1.Formula = null;
            this.field1.Name = "field1";
            this.field1.Tag = null;
            // 
            // field2
            // 
            this.field2.DefaultValue = null;
            this.field2.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
            this.field2.Formula = null;
            this.field2.Name = "field2";
            this.field2.Tag = null;
            // 
            // MarkerComparisonReportPart
            // 
            this.MasterReport = false;
            this.CalculatedFields.Add(this.field1);
            this.CalculatedFields.Add(this.field2);
            this.PageSettings.PaperHeight = 10.5F;
            this.PageSettings.PaperWidth = 7.25F;
            this.PrintWidth = 7.15625F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            this.ReportStart += new System.EventHandler(this.EpochComparisonReportPart_ReportStart);
            ((System.ComponentModel.ISupportInitialize)(this._epochComparisonSummaryHeaderLAbel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}
