/*
 * Fills a fixed ActiveReports table with duration, event counts and per-hour indexes for all
 * in-bed time and for the Supine, Prone, Left and Right positions. InitializeComponent builds one
 * detail section of labels and lines, and wires detail_Format to its Format event. When that event
 * fires, detail_Format reads statistics from StatsInPeriod.InBed and writes formatted text into
 * each value label. A host must set Context and StatsInPeriod before the report runs, because
 * detail_Format dereferences both. A position with no content gets ReportFormat.Undefined in every
 * column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.Statistics;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// Acts as an ActiveReport and as a report part; all figures are pushed into labels at format
    /// time rather than bound to a data source.
    /// </summary>
    public class PositionSummaryReportPart : DataDynamics.ActiveReports.ActiveReport, BraneRix.ComponentModel.IReportPart, BraneRix.ReportEngine.IReportPeriodsProvider
    {
        /// <summary>
        /// Backing store for Context; it stays null until a host assigns it.
        /// </summary>
        private BraneRix.ComponentModel.IReportContext _context;


        /// <summary>
        /// The only section added to Sections; it is 1.354167 high with KeepTogether set, so the
        /// whole table is laid out as one block.
        /// </summary>
        private DataDynamics.ActiveReports.Detail detail;
        private System.ComponentModel.IContainer components;

        private DataDynamics.ActiveReports.Field field1;
        private DataDynamics.ActiveReports.Field field2;

        /// <summary>
        /// Static caption labels whose text comes from resources. label1 to label6 form the left
        /// column at Left 0.0625, one row every 0.1875 from Top 0.1875 to 1.125; the others are the
        /// two header rows at Top 0 and 0.1875.
        /// </summary>
        private DataDynamics.ActiveReports.Label label1;
        private DataDynamics.ActiveReports.Label label2;
        private DataDynamics.ActiveReports.Label label3;
        private DataDynamics.ActiveReports.Label label4;
        private DataDynamics.ActiveReports.Label label5;
        private DataDynamics.ActiveReports.Label label6;
        private DataDynamics.ActiveReports.Label label7;
        private DataDynamics.ActiveReports.Label label8;
        private DataDynamics.ActiveReports.Label label10;
        private DataDynamics.ActiveReports.Label label11;
        private DataDynamics.ActiveReports.Label label12;
        private DataDynamics.ActiveReports.Label label13;
        private DataDynamics.ActiveReports.Label label14;
        private DataDynamics.ActiveReports.Label label15;
        private DataDynamics.ActiveReports.Label label16;
        private DataDynamics.ActiveReports.Label label17;
        private DataDynamics.ActiveReports.Label label18;
        private DataDynamics.ActiveReports.Label label19;
        private DataDynamics.ActiveReports.Label label9;
        private DataDynamics.ActiveReports.Label label20;
        private DataDynamics.ActiveReports.Label label21;

        /// <summary>
        /// Value labels for the All row at Top 0.375. Each row has eleven labels: duration at Left
        /// 1.0625, four counts from 1.875 in 0.4375 steps, four indexes from 3.625, then the
        /// desaturation count at 5.375 and index at 5.875.
        /// </summary>
        private DataDynamics.ActiveReports.Label _countAHAll, _countOAAll, _countCAAll, _countHypAll;
        private DataDynamics.ActiveReports.Label _indexAHAll, _indexOAAll, _indexCAAll, _indexHypAll;
        private DataDynamics.ActiveReports.Label _durationAll;
        private DataDynamics.ActiveReports.Label _indexDesatAll;
        private DataDynamics.ActiveReports.Label _countDesatAll;

        /// <summary>
        /// Supine row at Top 0.5625, one 0.1875 step below All; the Prone, Left and Right rows
        /// continue at 0.75, 0.9375 and 1.125 with the same column positions.
        /// </summary>
        private DataDynamics.ActiveReports.Label _countAHSupine, _countOASupine, _countCASupine, _countHypSupine;
        private DataDynamics.ActiveReports.Label _indexAHSupine, _indexOASupine, _indexCASupine, _indexHypSupine;
        private DataDynamics.ActiveReports.Label _durationSupine;
        private DataDynamics.ActiveReports.Label _indexDesatSupine;
        private DataDynamics.ActiveReports.Label _countDesatSupine;

        private DataDynamics.ActiveReports.Label _countAHProne, _countOAProne, _countCAProne, _countHypProne;
        private DataDynamics.ActiveReports.Label _indexAHProne, _indexOAProne, _indexCAProne, _indexHypProne;
        private DataDynamics.ActiveReports.Label _durationProne;
        private DataDynamics.ActiveReports.Label _indexDesatProne;
        private DataDynamics.ActiveReports.Label _countDesatProne;

        private DataDynamics.ActiveReports.Label _countAHLeft, _countOALeft, _countCALeft, _countHypLeft;
        private DataDynamics.ActiveReports.Label _indexAHLeft, _indexOALeft, _indexCALeft, _indexHypLeft;
        private DataDynamics.ActiveReports.Label _durationLeft;
        private DataDynamics.ActiveReports.Label _indexDesatLeft;
        private DataDynamics.ActiveReports.Label _countDesatLeft;

        private DataDynamics.ActiveReports.Label _countAHRight, _countOARight, _countCARight, _countHypRight;
        private DataDynamics.ActiveReports.Label _indexAHRight, _indexOARight, _indexCARight, _indexHypRight;
        private DataDynamics.ActiveReports.Label _durationRight;
        private DataDynamics.ActiveReports.Label _indexDesatRight;
        private DataDynamics.ActiveReports.Label _countDesatRight;

        /// <summary>
        /// line1 runs under the headers at 0.375, and line2 runs under the Right row at 1.3125
        /// (1.125 + 0.1875). line3 is the vertical divider at x 1.0625, where the duration column
        /// starts.
        /// </summary>
        private DataDynamics.ActiveReports.Line line1;
        private DataDynamics.ActiveReports.Line line2;
        private DataDynamics.ActiveReports.Line line3;

        public PositionSummaryReportPart()
        {
            // 为支持 ActiveReports 设计器所需
            InitializeComponent();
            // Must follow InitializeComponent, since detail is only assigned there; calling it
            // first would dereference a null section.
            Utils.UpdateTranslations(detail.Controls);
        }

        #region IReportPart 成员
        /// <summary>
        /// Always false, so this part never asks to be kept with the part that follows it.
        /// </summary>
        public bool KeepWithNext
        {
            get { return false; }
        }


        #endregion

        /// <summary>
        /// Runs through the handler added to detail.Format in InitializeComponent. With no
        /// recording it writes nothing, so every label keeps the text applied from resources.
        /// </summary>
        private void detail_Format(object sender, System.EventArgs eArgs)
        {
            // The only guard in the method; when a recording exists, Context, Workspace and
            // StatsInPeriod must all be non-null or this throws.
            if (Context.Workspace.Recording != null)
            {
                // The All row uses InBed directly and has no emptiness check, unlike the four
                // position rows below.
                IStatistics st = StatsInPeriod.InBed;
                _durationAll.Text = ReportFormat.DurationMinutes(st.Periods.TotalDuration);
                // The count of periods returned for the key Types.Apnea | Types.Hypopnea, so this
                // column is indexed by a combined flag value rather than by either type alone.
                _countAHAll.Text = ReportFormat.Count(st.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
                _countOAAll.Text = ReportFormat.Count(st.Markers[FullTypes.Apnea.Obstructive].Periods.Count);
                // Uses the key FullTypes.Apnea.Mixed | FullTypes.Apnea.Central; it must stay in
                // step with the matching index line and with the same column in every position
                // row.
                _countCAAll.Text = ReportFormat.Count(st.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.Count);
                _countHypAll.Text = ReportFormat.Count(st.Markers[Types.Hypopnea].Periods.Count);
                // Uses CountPerHour from the same marker key as the count beside it. The false
                // argument is passed the same way for every index in this method.
                _indexAHAll.Text = ReportFormat.Index(st.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour, false);
                _indexOAAll.Text = ReportFormat.Index(st.Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour, false);
                _indexCAAll.Text = ReportFormat.Index(st.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.CountPerHour, false);
                _indexHypAll.Text = ReportFormat.Index(st.Markers[Types.Hypopnea].Periods.CountPerHour, false);
                _countDesatAll.Text = ReportFormat.Count(st.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
                _indexDesatAll.Text = ReportFormat.Index(st.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, false);
                // st is reused and now points at the InBed statistics indexed by
                // FullTypes.Position.Supine, so the same eleven expressions produce this row.
                st = StatsInPeriod.InBed[FullTypes.Position.Supine];
                // Content.IsEmpty decides the row: with no supine content, every label gets
                // ReportFormat.Undefined instead of figures taken from an empty period.
                if (!st.Periods.Content.IsEmpty)
                {
                    _durationSupine.Text = ReportFormat.DurationMinutes(st.Periods.TotalDuration);
                    _countAHSupine.Text = ReportFormat.Count(st.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
                    _countOASupine.Text = ReportFormat.Count(st.Markers[FullTypes.Apnea.Obstructive].Periods.Count);
                    _countCASupine.Text = ReportFormat.Count(st.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.Count);
                    _countHypSupine.Text = ReportFormat.Count(st.Markers[Types.Hypopnea].Periods.Count);
                    _indexAHSupine.Text = ReportFormat.Index(st.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour, false);
                    _indexOASupine.Text = ReportFormat.Index(st.Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour, false);
                    _indexCASupine.Text = ReportFormat.Index(st.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.CountPerHour, false);
                    _indexHypSupine.Text = ReportFormat.Index(st.Markers[Types.Hypopnea].Periods.CountPerHour, false);
                    _countDesatSupine.Text = ReportFormat.Count(st.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
                    _indexDesatSupine.Text = ReportFormat.Index(st.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, false);
                }
                else
                {
                    // This branch sets the same eleven labels as the filled branch, so a row is
                    // always fully rewritten. A new column needs a line in both branches.
                    _durationSupine.Text = ReportFormat.Undefined;
                    _countAHSupine.Text = ReportFormat.Undefined;
                    _countOASupine.Text = ReportFormat.Undefined;
                    _countCASupine.Text = ReportFormat.Undefined;
                    _countHypSupine.Text = ReportFormat.Undefined;
                    _indexAHSupine.Text = ReportFormat.Undefined;
                    _indexOASupine.Text = ReportFormat.Undefined;
                    _indexCASupine.Text = ReportFormat.Undefined;
                    _indexHypSupine.Text = ReportFormat.Undefined;
                    _countDesatSupine.Text = ReportFormat.Undefined;
                    _indexDesatSupine.Text = ReportFormat.Undefined;
                }
                // Same pattern as Supine, keyed by FullTypes.Position.Prone and writing only the
                // Prone labels.
                st = StatsInPeriod.InBed[FullTypes.Position.Prone];
                // With no prone content, the whole Prone row shows Undefined.
                if (!st.Periods.Content.IsEmpty)
                {
                    _durationProne.Text = ReportFormat.DurationMinutes(st.Periods.TotalDuration);
                    _countAHProne.Text = ReportFormat.Count(st.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
                    _countOAProne.Text = ReportFormat.Count(st.Markers[FullTypes.Apnea.Obstructive].Periods.Count);
                    _countCAProne.Text = ReportFormat.Count(st.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.Count);
                    _countHypProne.Text = ReportFormat.Count(st.Markers[Types.Hypopnea].Periods.Count);
                    _indexAHProne.Text = ReportFormat.Index(st.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour, false);
                    _indexOAProne.Text = ReportFormat.Index(st.Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour, false);
                    _indexCAProne.Text = ReportFormat.Index(st.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.CountPerHour, false);
                    _indexHypProne.Text = ReportFormat.Index(st.Markers[Types.Hypopnea].Periods.CountPerHour, false);
                    _countDesatProne.Text = ReportFormat.Count(st.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
                    _indexDesatProne.Text = ReportFormat.Index(st.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, false);
                }
                else
                {
                    _durationProne.Text = ReportFormat.Undefined;
                    _countAHProne.Text = ReportFormat.Undefined;
                    _countOAProne.Text = ReportFormat.Undefined;
                    _countCAProne.Text = ReportFormat.Undefined;
                    _countHypProne.Text = ReportFormat.Undefined;
                    _indexAHProne.Text = ReportFormat.Undefined;
                    _indexOAProne.Text = ReportFormat.Undefined;
                    _indexCAProne.Text = ReportFormat.Undefined;
                    _indexHypProne.Text = ReportFormat.Undefined;
                    _countDesatProne.Text = ReportFormat.Undefined;
                    _indexDesatProne.Text = ReportFormat.Undefined;
                }
                // Same pattern keyed by FullTypes.Position.Left; copying a block without renaming
                // every label would overwrite another row.
                st = StatsInPeriod.InBed[FullTypes.Position.Left];
                // With no left-side content, the whole Left row shows Undefined.
                if (!st.Periods.Content.IsEmpty)
                {
                    _durationLeft.Text = ReportFormat.DurationMinutes(st.Periods.TotalDuration);
                    _countAHLeft.Text = ReportFormat.Count(st.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
                    _countOALeft.Text = ReportFormat.Count(st.Markers[FullTypes.Apnea.Obstructive].Periods.Count);
                    _countCALeft.Text = ReportFormat.Count(st.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.Count);
                    _countHypLeft.Text = ReportFormat.Count(st.Markers[Types.Hypopnea].Periods.Count);
                    _indexAHLeft.Text = ReportFormat.Index(st.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour, false);
                    _indexOALeft.Text = ReportFormat.Index(st.Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour, false);
                    _indexCALeft.Text = ReportFormat.Index(st.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.CountPerHour, false);
                    _indexHypLeft.Text = ReportFormat.Index(st.Markers[Types.Hypopnea].Periods.CountPerHour, false);
                    _countDesatLeft.Text = ReportFormat.Count(st.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
                    _indexDesatLeft.Text = ReportFormat.Index(st.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, false);
                }
                else
                {
                    _durationLeft.Text = ReportFormat.Undefined;
                    _countAHLeft.Text = ReportFormat.Undefined;
                    _countOALeft.Text = ReportFormat.Undefined;
                    _countCALeft.Text = ReportFormat.Undefined;
                    _countHypLeft.Text = ReportFormat.Undefined;
                    _indexAHLeft.Text = ReportFormat.Undefined;
                    _indexOALeft.Text = ReportFormat.Undefined;
                    _indexCALeft.Text = ReportFormat.Undefined;
                    _indexHypLeft.Text = ReportFormat.Undefined;
                    _countDesatLeft.Text = ReportFormat.Undefined;
                    _indexDesatLeft.Text = ReportFormat.Undefined;
                }
                // The last row, keyed by FullTypes.Position.Right.
                st = StatsInPeriod.InBed[FullTypes.Position.Right];
                // With no right-side content, the whole Right row shows Undefined.
                if (!st.Periods.Content.IsEmpty)
                {
                    _durationRight.Text = ReportFormat.DurationMinutes(st.Periods.TotalDuration);
                    _countAHRight.Text = ReportFormat.Count(st.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
                    _countOARight.Text = ReportFormat.Count(st.Markers[FullTypes.Apnea.Obstructive].Periods.Count);
                    _countCARight.Text = ReportFormat.Count(st.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.Count);
                    _countHypRight.Text = ReportFormat.Count(st.Markers[Types.Hypopnea].Periods.Count);
                    _indexAHRight.Text = ReportFormat.Index(st.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour, false);
                    _indexOARight.Text = ReportFormat.Index(st.Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour, false);
                    _indexCARight.Text = ReportFormat.Index(st.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.CountPerHour, false);
                    _indexHypRight.Text = ReportFormat.Index(st.Markers[Types.Hypopnea].Periods.CountPerHour, false);
                    _countDesatRight.Text = ReportFormat.Count(st.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
                    _indexDesatRight.Text = ReportFormat.Index(st.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, false);
                }
                else
                {
                    _durationRight.Text = ReportFormat.Undefined;
                    _countAHRight.Text = ReportFormat.Undefined;
                    _countOARight.Text = ReportFormat.Undefined;
                    _countCARight.Text = ReportFormat.Undefined;
                    _countHypRight.Text = ReportFormat.Undefined;
                    _indexAHRight.Text = ReportFormat.Undefined;
                    _indexOARight.Text = ReportFormat.Undefined;
                    _indexCARight.Text = ReportFormat.Undefined;
                    _indexHypRight.Text = ReportFormat.Undefined;
                    _countDesatRight.Text = ReportFormat.Undefined;
                    _indexDesatRight.Text = ReportFormat.Undefined;
                }
            }
        }

        #region IReportPart Members


        /// <summary>
        /// Supplied by the host; detail_Format reads only its InBed member, for all five rows.
        /// </summary>
        public StatsInPeriod StatsInPeriod { get; set; }

        #endregion

        #region IReportPart Members


        /// <summary>
        /// Supplied by the host; only Workspace.Recording is read, and it decides whether any label
        /// text is replaced.
        /// </summary>
        public BraneRix.ComponentModel.IReportContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        #endregion

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose with a non-null components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always reached, so the base report releases its own resources in both the disposing
            // and the finalizer paths.
            base.Dispose(disposing);
        }

        #region ActiveReports 设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PositionSummaryReportPart));
            this.label1 = new DataDynamics.ActiveReports.Label();
            this.label2 = new DataDynamics.ActiveReports.Label();
            this.label3 = new DataDynamics.ActiveReports.Label();
            this.label4 = new DataDynamics.ActiveReports.Label();
            this.label5 = new DataDynamics.ActiveReports.Label();
            this.label6 = new DataDynamics.ActiveReports.Label();
            this.label7 = new DataDynamics.ActiveReports.Label();
            this.label8 = new DataDynamics.ActiveReports.Label();
            this.label10 = new DataDynamics.ActiveReports.Label();
            this.label11 = new DataDynamics.ActiveReports.Label();
            this.label12 = new DataDynamics.ActiveReports.Label();
            this.label13 = new DataDynamics.ActiveReports.Label();
            this.label14 = new DataDynamics.ActiveReports.Label();
            this.label15 = new DataDynamics.ActiveReports.Label();
            this.label16 = new DataDynamics.ActiveReports.Label();
            this.label17 = new DataDynamics.ActiveReports.Label();
            this.label18 = new DataDynamics.ActiveReports.Label();
            this.label19 = new DataDynamics.ActiveReports.Label();
            this.label9 = new DataDynamics.ActiveReports.Label();
            this.label20 = new DataDynamics.ActiveReports.Label();
            this.label21 = new DataDynamics.ActiveReports.Label();
            this._countAHAll = new DataDynamics.ActiveReports.Label();
            this._countOAAll = new DataDynamics.ActiveReports.Label();
            this._countCAAll = new DataDynamics.ActiveReports.Label();
            this._countHypAll = new DataDynamics.ActiveReports.Label();
            this._indexAHAll = new DataDynamics.ActiveReports.Label();
            this._indexOAAll = new DataDynamics.ActiveReports.Label();
            this._indexCAAll = new DataDynamics.ActiveReports.Label();
            this._indexHypAll = new DataDynamics.ActiveReports.Label();
            this._durationAll = new DataDynamics.ActiveReports.Label();
            this._indexDesatAll = new DataDynamics.ActiveReports.Label();
            this._countDesatAll = new DataDynamics.ActiveReports.Label();
            this._countAHSupine = new DataDynamics.ActiveReports.Label();
            this._countOASupine = new DataDynamics.ActiveReports.Label();
            this._countCASupine = new DataDynamics.ActiveReports.Label();
            this._countHypSupine = new DataDynamics.ActiveReports.Label();
            this._indexAHSupine = new DataDynamics.ActiveReports.Label();
            this._indexOASupine = new DataDynamics.ActiveReports.Label();
            this._indexCASupine = new DataDynamics.ActiveReports.Label();
            this._indexHypSupine = new DataDynamics.ActiveReports.Label();
            this._durationSupine = new DataDynamics.ActiveReports.Label();
            this._indexDesatSupine = new DataDynamics.ActiveReports.Label();
            this._countDesatSupine = new DataDynamics.ActiveReports.Label();
            this._countAHProne = new DataDynamics.ActiveReports.Label();
            this._countOAProne = new DataDynamics.ActiveReports.Label();
            this._countCAProne = new DataDynamics.ActiveReports.Label();
            this._countHypProne = new DataDynamics.ActiveReports.Label();
            this._indexAHProne = new DataDynamics.ActiveReports.Label();
            this._indexOAProne = new DataDynamics.ActiveReports.Label();
            this._indexCAProne = new DataDynamics.ActiveReports.Label();
            this._indexHypProne = new DataDynamics.ActiveReports.Label();
            this._durationProne = new DataDynamics.ActiveReports.Label();
            this._indexDesatProne = new DataDynamics.ActiveReports.Label();
            this._countDesatProne = new DataDynamics.ActiveReports.Label();
            this._countAHLeft = new DataDynamics.ActiveReports.Label();
            this._countOALeft = new DataDynamics.ActiveReports.Label();
            this._countCALeft = new DataDynamics.ActiveReports.Label();
            this._countHypLeft = new DataDynamics.ActiveReports.Label();
            this._indexAHLeft = new DataDynamics.ActiveReports.Label();
            this._indexOALeft = new DataDynamics.ActiveReports.Label();
            this._indexCALeft = new DataDynamics.ActiveReports.Label();
            this._indexHypLeft = new DataDynamics.ActiveReports.Label();
            this._durationLeft = new DataDynamics.ActiveReports.Label();
            this._indexDesatLeft = new DataDynamics.ActiveReports.Label();
            this._countDesatLeft = new DataDynamics.ActiveReports.Label();
            this._countAHRight = new DataDynamics.ActiveReports.Label();
            this._countOARight = new DataDynamics.ActiveReports.Label();
            this._countCARight = new DataDynamics.ActiveReports.Label();
            this._countHypRight = new DataDynamics.ActiveReports.Label();
            this._indexAHRight = new DataDynamics.ActiveReports.Label();
            this._indexOARight = new DataDynamics.ActiveReports.Label();
            this._indexCARight = new DataDynamics.ActiveReports.Label();
            this._indexHypRight = new DataDynamics.ActiveReports.Label();
            this._durationRight = new DataDynamics.ActiveReports.Label();
            this._indexDesatRight = new DataDynamics.ActiveReports.Label();
            this._countDesatRight = new DataDynamics.ActiveReports.Label();
            this.detail = new DataDynamics.ActiveReports.Detail();
            this.line1 = new DataDynamics.ActiveReports.Line();
            this.line2 = new DataDynamics.ActiveReports.Line();
            this.line3 = new DataDynamics.ActiveReports.Line();
            this.field1 = new DataDynamics.ActiveReports.Field();
            this.field2 = new DataDynamics.ActiveReports.Field();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countAHAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countOAAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countCAAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countHypAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexAHAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexOAAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexCAAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexHypAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._durationAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexDesatAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countDesatAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countAHSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countOASupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countCASupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countHypSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexAHSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexOASupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexCASupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexHypSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._durationSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexDesatSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countDesatSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countAHProne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countOAProne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countCAProne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countHypProne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexAHProne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexOAProne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexCAProne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexHypProne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._durationProne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexDesatProne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countDesatProne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countAHLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countOALeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countCALeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countHypLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexAHLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexOALeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexCALeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexHypLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._durationLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexDesatLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countDesatLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countAHRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countOARight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countCARight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countHypRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexAHRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexOARight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexCARight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexHypRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._durationRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexDesatRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countDesatRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // label1
            // 
            this.label1.Border.BottomColor = System.Drawing.Color.Black;
            this.label1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.LeftColor = System.Drawing.Color.Black;
            this.label1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.RightColor = System.Drawing.Color.Black;
            this.label1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.TopColor = System.Drawing.Color.Black;
            this.label1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Height = 0.1979167F;
            this.label1.HyperLink = null;
            this.label1.Left = 0.0625F;
            this.label1.Name = "label1";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Top = 0.1875F;
            this.label1.Width = 1F;
            // 
            // label2
            // 
            this.label2.Border.BottomColor = System.Drawing.Color.Black;
            this.label2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Border.LeftColor = System.Drawing.Color.Black;
            this.label2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Border.RightColor = System.Drawing.Color.Black;
            this.label2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Border.TopColor = System.Drawing.Color.Black;
            this.label2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Height = 0.1979167F;
            this.label2.HyperLink = null;
            this.label2.Left = 0.0625F;
            this.label2.Name = "label2";
            resources.ApplyResources(this.label2, "label2");
            this.label2.Top = 0.375F;
            this.label2.Width = 1F;
            // 
            // label3
            // 
            this.label3.Border.BottomColor = System.Drawing.Color.Black;
            this.label3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label3.Border.LeftColor = System.Drawing.Color.Black;
            this.label3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label3.Border.RightColor = System.Drawing.Color.Black;
            this.label3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label3.Border.TopColor = System.Drawing.Color.Black;
            this.label3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label3.Height = 0.1979167F;
            this.label3.HyperLink = null;
            this.label3.Left = 0.0625F;
            this.label3.Name = "label3";
            resources.ApplyResources(this.label3, "label3");
            this.label3.Top = 0.5625F;
            this.label3.Width = 1F;
            // 
            // label4
            // 
            this.label4.Border.BottomColor = System.Drawing.Color.Black;
            this.label4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Border.LeftColor = System.Drawing.Color.Black;
            this.label4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Border.RightColor = System.Drawing.Color.Black;
            this.label4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Border.TopColor = System.Drawing.Color.Black;
            this.label4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Height = 0.1979167F;
            this.label4.HyperLink = null;
            this.label4.Left = 0.0625F;
            this.label4.Name = "label4";
            resources.ApplyResources(this.label4, "label4");
            this.label4.Top = 0.75F;
            this.label4.Width = 1F;
            // 
            // label5
            // 
            this.label5.Border.BottomColor = System.Drawing.Color.Black;
            this.label5.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label5.Border.LeftColor = System.Drawing.Color.Black;
            this.label5.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label5.Border.RightColor = System.Drawing.Color.Black;
            this.label5.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label5.Border.TopColor = System.Drawing.Color.Black;
            this.label5.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label5.Height = 0.1979167F;
            this.label5.HyperLink = null;
            this.label5.Left = 0.0625F;
            this.label5.Name = "label5";
            resources.ApplyResources(this.label5, "label5");
            this.label5.Top = 0.9375F;
            this.label5.Width = 1F;
            // 
            // label6
            // 
            this.label6.Border.BottomColor = System.Drawing.Color.Black;
            this.label6.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label6.Border.LeftColor = System.Drawing.Color.Black;
            this.label6.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label6.Border.RightColor = System.Drawing.Color.Black;
            this.label6.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label6.Border.TopColor = System.Drawing.Color.Black;
            this.label6.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label6.Height = 0.1979167F;
            this.label6.HyperLink = null;
            this.label6.Left = 0.0625F;
            this.label6.Name = "label6";
            resources.ApplyResources(this.label6, "label6");
            this.label6.Top = 1.125F;
            this.label6.Width = 1F;
            // 
            // label7
            // 
            this.label7.Border.BottomColor = System.Drawing.Color.Black;
            this.label7.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label7.Border.LeftColor = System.Drawing.Color.Black;
            this.label7.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label7.Border.RightColor = System.Drawing.Color.Black;
            this.label7.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label7.Border.TopColor = System.Drawing.Color.Black;
            this.label7.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label7.Height = 0.1875F;
            this.label7.HyperLink = null;
            this.label7.Left = 1.875F;
            this.label7.Name = "label7";
            resources.ApplyResources(this.label7, "label7");
            this.label7.Top = 0F;
            this.label7.Width = 1.75F;
            // 
            // label8
            // 
            this.label8.Border.BottomColor = System.Drawing.Color.Black;
            this.label8.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label8.Border.LeftColor = System.Drawing.Color.Black;
            this.label8.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label8.Border.RightColor = System.Drawing.Color.Black;
            this.label8.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label8.Border.TopColor = System.Drawing.Color.Black;
            this.label8.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label8.Height = 0.1875F;
            this.label8.HyperLink = null;
            this.label8.Left = 3.625F;
            this.label8.Name = "label8";
            resources.ApplyResources(this.label8, "label8");
            this.label8.Top = 0F;
            this.label8.Width = 1.75F;
            // 
            // label10
            // 
            this.label10.Border.BottomColor = System.Drawing.Color.Black;
            this.label10.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label10.Border.LeftColor = System.Drawing.Color.Black;
            this.label10.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label10.Border.RightColor = System.Drawing.Color.Black;
            this.label10.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label10.Border.TopColor = System.Drawing.Color.Black;
            this.label10.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label10.Height = 0.1875F;
            this.label10.HyperLink = null;
            this.label10.Left = 1.875F;
            this.label10.Name = "label10";
            resources.ApplyResources(this.label10, "label10");
            this.label10.Top = 0.1875F;
            this.label10.Width = 0.4375F;
            // 
            // label11
            // 
            this.label11.Border.BottomColor = System.Drawing.Color.Black;
            this.label11.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label11.Border.LeftColor = System.Drawing.Color.Black;
            this.label11.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label11.Border.RightColor = System.Drawing.Color.Black;
            this.label11.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label11.Border.TopColor = System.Drawing.Color.Black;
            this.label11.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label11.Height = 0.1875F;
            this.label11.HyperLink = null;
            this.label11.Left = 2.3125F;
            this.label11.Name = "label11";
            resources.ApplyResources(this.label11, "label11");
            this.label11.Top = 0.1875F;
            this.label11.Width = 0.4375F;
            // 
            // label12
            // 
            this.label12.Border.BottomColor = System.Drawing.Color.Black;
            this.label12.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label12.Border.LeftColor = System.Drawing.Color.Black;
            this.label12.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label12.Border.RightColor = System.Drawing.Color.Black;
            this.label12.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label12.Border.TopColor = System.Drawing.Color.Black;
            this.label12.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label12.Height = 0.1875F;
            this.label12.HyperLink = null;
            this.label12.Left = 2.75F;
            this.label12.Name = "label12";
            resources.ApplyResources(this.label12, "label12");
            this.label12.Top = 0.1875F;
            this.label12.Width = 0.4375F;
            // 
            // label13
            // 
            this.label13.Border.BottomColor = System.Drawing.Color.Black;
            this.label13.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label13.Border.LeftColor = System.Drawing.Color.Black;
            this.label13.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label13.Border.RightColor = System.Drawing.Color.Black;
            this.label13.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label13.Border.TopColor = System.Drawing.Color.Black;
            this.label13.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label13.Height = 0.1875F;
            this.label13.HyperLink = null;
            this.label13.Left = 3.1875F;
            this.label13.Name = "label13";
            resources.ApplyResources(this.label13, "label13");
            this.label13.Top = 0.1875F;
            this.label13.Width = 0.4375F;
            // 
            // label14
            // 
            this.label14.Border.BottomColor = System.Drawing.Color.Black;
            this.label14.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label14.Border.LeftColor = System.Drawing.Color.Black;
            this.label14.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label14.Border.RightColor = System.Drawing.Color.Black;
            this.label14.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label14.Border.TopColor = System.Drawing.Color.Black;
            this.label14.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label14.Height = 0.1875F;
            this.label14.HyperLink = null;
            this.label14.Left = 3.625F;
            this.label14.Name = "label14";
            resources.ApplyResources(this.label14, "label14");
            this.label14.Top = 0.1875F;
            this.label14.Width = 0.4375F;
            // 
            // label15
            // 
            this.label15.Border.BottomColor = System.Drawing.Color.Black;
            this.label15.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label15.Border.LeftColor = System.Drawing.Color.Black;
            this.label15.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label15.Border.RightColor = System.Drawing.Color.Black;
            this.label15.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label15.Border.TopColor = System.Drawing.Color.Black;
            this.label15.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label15.Height = 0.1875F;
            this.label15.HyperLink = null;
            this.label15.Left = 4.0625F;
            this.label15.Name = "label15";
            resources.ApplyResources(this.label15, "label15");
            this.label15.Top = 0.1875F;
            this.label15.Width = 0.4375F;
            // 
            // label16
            // 
            this.label16.Border.BottomColor = System.Drawing.Color.Black;
            this.label16.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label16.Border.LeftColor = System.Drawing.Color.Black;
            this.label16.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label16.Border.RightColor = System.Drawing.Color.Black;
            this.label16.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label16.Border.TopColor = System.Drawing.Color.Black;
            this.label16.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label16.Height = 0.1875F;
            this.label16.HyperLink = null;
            this.label16.Left = 4.5F;
            this.label16.Name = "label16";
            resources.ApplyResources(this.label16, "label16");
            this.label16.Top = 0.1875F;
            this.label16.Width = 0.4375F;
            // 
            // label17
            // 
            this.label17.Border.BottomColor = System.Drawing.Color.Black;
            this.label17.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label17.Border.LeftColor = System.Drawing.Color.Black;
            this.label17.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label17.Border.RightColor = System.Drawing.Color.Black;
            this.label17.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label17.Border.TopColor = System.Drawing.Color.Black;
            this.label17.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label17.Height = 0.1875F;
            this.label17.HyperLink = null;
            this.label17.Left = 4.9375F;
            this.label17.Name = "label17";
            resources.ApplyResources(this.label17, "label17");
            this.label17.Top = 0.1875F;
            this.label17.Width = 0.4375F;
            // 
            // label18
            // 
            this.label18.Border.BottomColor = System.Drawing.Color.Black;
            this.label18.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label18.Border.LeftColor = System.Drawing.Color.Black;
            this.label18.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label18.Border.RightColor = System.Drawing.Color.Black;
            this.label18.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label18.Border.TopColor = System.Drawing.Color.Black;
            this.label18.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label18.Height = 0.1875F;
            this.label18.HyperLink = null;
            this.label18.Left = 1.0625F;
            this.label18.Name = "label18";
            resources.ApplyResources(this.label18, "label18");
            this.label18.Top = 0F;
            this.label18.Width = 0.8125F;
            // 
            // label19
            // 
            this.label19.Border.BottomColor = System.Drawing.Color.Black;
            this.label19.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label19.Border.LeftColor = System.Drawing.Color.Black;
            this.label19.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label19.Border.RightColor = System.Drawing.Color.Black;
            this.label19.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label19.Border.TopColor = System.Drawing.Color.Black;
            this.label19.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label19.Height = 0.1875F;
            this.label19.HyperLink = null;
            this.label19.Left = 1.0625F;
            this.label19.Name = "label19";
            resources.ApplyResources(this.label19, "label19");
            this.label19.Top = 0.1875F;
            this.label19.Width = 0.8125F;
            // 
            // label9
            // 
            this.label9.Border.BottomColor = System.Drawing.Color.Black;
            this.label9.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label9.Border.LeftColor = System.Drawing.Color.Black;
            this.label9.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label9.Border.RightColor = System.Drawing.Color.Black;
            this.label9.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label9.Border.TopColor = System.Drawing.Color.Black;
            this.label9.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label9.Height = 0.1875F;
            this.label9.HyperLink = null;
            this.label9.Left = 5.375F;
            this.label9.Name = "label9";
            resources.ApplyResources(this.label9, "label9");
            this.label9.Top = 0F;
            this.label9.Width = 1F;
            // 
            // label20
            // 
            this.label20.Border.BottomColor = System.Drawing.Color.Black;
            this.label20.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label20.Border.LeftColor = System.Drawing.Color.Black;
            this.label20.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label20.Border.RightColor = System.Drawing.Color.Black;
            this.label20.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label20.Border.TopColor = System.Drawing.Color.Black;
            this.label20.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label20.Height = 0.1875F;
            this.label20.HyperLink = null;
            this.label20.Left = 5.875F;
            this.label20.Name = "label20";
            resources.ApplyResources(this.label20, "label20");
            this.label20.Top = 0.1875F;
            this.label20.Width = 0.5F;
            // 
            // label21
            // 
            this.label21.Border.BottomColor = System.Drawing.Color.Black;
            this.label21.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label21.Border.LeftColor = System.Drawing.Color.Black;
            this.label21.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label21.Border.RightColor = System.Drawing.Color.Black;
            this.label21.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label21.Border.TopColor = System.Drawing.Color.Black;
            this.label21.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label21.Height = 0.1875F;
            this.label21.HyperLink = null;
            this.label21.Left = 5.375F;
            this.label21.Name = "label21";
            resources.ApplyResources(this.label21, "label21");
            this.label21.Top = 0.1875F;
            this.label21.Width = 0.5F;
            // 
            // _countAHAll
            // 
            this._countAHAll.Border.BottomColor = System.Drawing.Color.Black;
            this._countAHAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHAll.Border.LeftColor = System.Drawing.Color.Black;
            this._countAHAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHAll.Border.RightColor = System.Drawing.Color.Black;
            this._countAHAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHAll.Border.TopColor = System.Drawing.Color.Black;
            this._countAHAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHAll.Height = 0.1875F;
            this._countAHAll.HyperLink = null;
            this._countAHAll.Left = 1.875F;
            this._countAHAll.Name = "_countAHAll";
            resources.ApplyResources(this._countAHAll, "_countAHAll");
            this._countAHAll.Top = 0.375F;
            this._countAHAll.Width = 0.4375F;
            // 
            // _countOAAll
            // 
            this._countOAAll.Border.BottomColor = System.Drawing.Color.Black;
            this._countOAAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOAAll.Border.LeftColor = System.Drawing.Color.Black;
            this._countOAAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOAAll.Border.RightColor = System.Drawing.Color.Black;
            this._countOAAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOAAll.Border.TopColor = System.Drawing.Color.Black;
            this._countOAAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOAAll.Height = 0.1875F;
            this._countOAAll.HyperLink = null;
            this._countOAAll.Left = 2.3125F;
            this._countOAAll.Name = "_countOAAll";
            resources.ApplyResources(this._countOAAll, "_countOAAll");
            this._countOAAll.Top = 0.375F;
            this._countOAAll.Width = 0.4375F;
            // 
            // _countCAAll
            // 
            this._countCAAll.Border.BottomColor = System.Drawing.Color.Black;
            this._countCAAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCAAll.Border.LeftColor = System.Drawing.Color.Black;
            this._countCAAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCAAll.Border.RightColor = System.Drawing.Color.Black;
            this._countCAAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCAAll.Border.TopColor = System.Drawing.Color.Black;
            this._countCAAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCAAll.Height = 0.1875F;
            this._countCAAll.HyperLink = null;
            this._countCAAll.Left = 2.75F;
            this._countCAAll.Name = "_countCAAll";
            resources.ApplyResources(this._countCAAll, "_countCAAll");
            this._countCAAll.Top = 0.375F;
            this._countCAAll.Width = 0.4375F;
            // 
            // _countHypAll
            // 
            this._countHypAll.Border.BottomColor = System.Drawing.Color.Black;
            this._countHypAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypAll.Border.LeftColor = System.Drawing.Color.Black;
            this._countHypAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypAll.Border.RightColor = System.Drawing.Color.Black;
            this._countHypAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypAll.Border.TopColor = System.Drawing.Color.Black;
            this._countHypAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypAll.Height = 0.1875F;
            this._countHypAll.HyperLink = null;
            this._countHypAll.Left = 3.1875F;
            this._countHypAll.Name = "_countHypAll";
            resources.ApplyResources(this._countHypAll, "_countHypAll");
            this._countHypAll.Top = 0.375F;
            this._countHypAll.Width = 0.4375F;
            // 
            // _indexAHAll
            // 
            this._indexAHAll.Border.BottomColor = System.Drawing.Color.Black;
            this._indexAHAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHAll.Border.LeftColor = System.Drawing.Color.Black;
            this._indexAHAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHAll.Border.RightColor = System.Drawing.Color.Black;
            this._indexAHAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHAll.Border.TopColor = System.Drawing.Color.Black;
            this._indexAHAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHAll.Height = 0.1875F;
            this._indexAHAll.HyperLink = null;
            this._indexAHAll.Left = 3.625F;
            this._indexAHAll.Name = "_indexAHAll";
            resources.ApplyResources(this._indexAHAll, "_indexAHAll");
            this._indexAHAll.Top = 0.375F;
            this._indexAHAll.Width = 0.4375F;
            // 
            // _indexOAAll
            // 
            this._indexOAAll.Border.BottomColor = System.Drawing.Color.Black;
            this._indexOAAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOAAll.Border.LeftColor = System.Drawing.Color.Black;
            this._indexOAAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOAAll.Border.RightColor = System.Drawing.Color.Black;
            this._indexOAAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOAAll.Border.TopColor = System.Drawing.Color.Black;
            this._indexOAAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOAAll.Height = 0.1875F;
            this._indexOAAll.HyperLink = null;
            this._indexOAAll.Left = 4.0625F;
            this._indexOAAll.Name = "_indexOAAll";
            resources.ApplyResources(this._indexOAAll, "_indexOAAll");
            this._indexOAAll.Top = 0.375F;
            this._indexOAAll.Width = 0.4375F;
            // 
            // _indexCAAll
            // 
            this._indexCAAll.Border.BottomColor = System.Drawing.Color.Black;
            this._indexCAAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCAAll.Border.LeftColor = System.Drawing.Color.Black;
            this._indexCAAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCAAll.Border.RightColor = System.Drawing.Color.Black;
            this._indexCAAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCAAll.Border.TopColor = System.Drawing.Color.Black;
            this._indexCAAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCAAll.Height = 0.1875F;
            this._indexCAAll.HyperLink = null;
            this._indexCAAll.Left = 4.5F;
            this._indexCAAll.Name = "_indexCAAll";
            resources.ApplyResources(this._indexCAAll, "_indexCAAll");
            this._indexCAAll.Top = 0.375F;
            this._indexCAAll.Width = 0.4375F;
            // 
            // _indexHypAll
            // 
            this._indexHypAll.Border.BottomColor = System.Drawing.Color.Black;
            this._indexHypAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypAll.Border.LeftColor = System.Drawing.Color.Black;
            this._indexHypAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypAll.Border.RightColor = System.Drawing.Color.Black;
            this._indexHypAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypAll.Border.TopColor = System.Drawing.Color.Black;
            this._indexHypAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypAll.Height = 0.1875F;
            this._indexHypAll.HyperLink = null;
            this._indexHypAll.Left = 4.9375F;
            this._indexHypAll.Name = "_indexHypAll";
            resources.ApplyResources(this._indexHypAll, "_indexHypAll");
            this._indexHypAll.Top = 0.375F;
            this._indexHypAll.Width = 0.4375F;
            // 
            // _durationAll
            // 
            this._durationAll.Border.BottomColor = System.Drawing.Color.Black;
            this._durationAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationAll.Border.LeftColor = System.Drawing.Color.Black;
            this._durationAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationAll.Border.RightColor = System.Drawing.Color.Black;
            this._durationAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationAll.Border.TopColor = System.Drawing.Color.Black;
            this._durationAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationAll.Height = 0.1875F;
            this._durationAll.HyperLink = null;
            this._durationAll.Left = 1.0625F;
            this._durationAll.Name = "_durationAll";
            resources.ApplyResources(this._durationAll, "_durationAll");
            this._durationAll.Top = 0.375F;
            this._durationAll.Width = 0.8125F;
            // 
            // _indexDesatAll
            // 
            this._indexDesatAll.Border.BottomColor = System.Drawing.Color.Black;
            this._indexDesatAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatAll.Border.LeftColor = System.Drawing.Color.Black;
            this._indexDesatAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatAll.Border.RightColor = System.Drawing.Color.Black;
            this._indexDesatAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatAll.Border.TopColor = System.Drawing.Color.Black;
            this._indexDesatAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatAll.Height = 0.1875F;
            this._indexDesatAll.HyperLink = null;
            this._indexDesatAll.Left = 5.875F;
            this._indexDesatAll.Name = "_indexDesatAll";
            resources.ApplyResources(this._indexDesatAll, "_indexDesatAll");
            this._indexDesatAll.Top = 0.375F;
            this._indexDesatAll.Width = 0.5F;
            // 
            // _countDesatAll
            // 
            this._countDesatAll.Border.BottomColor = System.Drawing.Color.Black;
            this._countDesatAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatAll.Border.LeftColor = System.Drawing.Color.Black;
            this._countDesatAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatAll.Border.RightColor = System.Drawing.Color.Black;
            this._countDesatAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatAll.Border.TopColor = System.Drawing.Color.Black;
            this._countDesatAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatAll.Height = 0.1875F;
            this._countDesatAll.HyperLink = null;
            this._countDesatAll.Left = 5.375F;
            this._countDesatAll.Name = "_countDesatAll";
            resources.ApplyResources(this._countDesatAll, "_countDesatAll");
            this._countDesatAll.Top = 0.375F;
            this._countDesatAll.Width = 0.5F;
            // 
            // _countAHSupine
            // 
            this._countAHSupine.Border.BottomColor = System.Drawing.Color.Black;
            this._countAHSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHSupine.Border.LeftColor = System.Drawing.Color.Black;
            this._countAHSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHSupine.Border.RightColor = System.Drawing.Color.Black;
            this._countAHSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHSupine.Border.TopColor = System.Drawing.Color.Black;
            this._countAHSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHSupine.Height = 0.1875F;
            this._countAHSupine.HyperLink = null;
            this._countAHSupine.Left = 1.875F;
            this._countAHSupine.Name = "_countAHSupine";
            resources.ApplyResources(this._countAHSupine, "_countAHSupine");
            this._countAHSupine.Top = 0.5625F;
            this._countAHSupine.Width = 0.4375F;
            // 
            // _countOASupine
            // 
            this._countOASupine.Border.BottomColor = System.Drawing.Color.Black;
            this._countOASupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOASupine.Border.LeftColor = System.Drawing.Color.Black;
            this._countOASupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOASupine.Border.RightColor = System.Drawing.Color.Black;
            this._countOASupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOASupine.Border.TopColor = System.Drawing.Color.Black;
            this._countOASupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOASupine.Height = 0.1875F;
            this._countOASupine.HyperLink = null;
            this._countOASupine.Left = 2.3125F;
            this._countOASupine.Name = "_countOASupine";
            resources.ApplyResources(this._countOASupine, "_countOASupine");
            this._countOASupine.Top = 0.5625F;
            this._countOASupine.Width = 0.4375F;
            // 
            // _countCASupine
            // 
            this._countCASupine.Border.BottomColor = System.Drawing.Color.Black;
            this._countCASupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCASupine.Border.LeftColor = System.Drawing.Color.Black;
            this._countCASupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCASupine.Border.RightColor = System.Drawing.Color.Black;
            this._countCASupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCASupine.Border.TopColor = System.Drawing.Color.Black;
            this._countCASupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCASupine.Height = 0.1875F;
            this._countCASupine.HyperLink = null;
            this._countCASupine.Left = 2.75F;
            this._countCASupine.Name = "_countCASupine";
            resources.ApplyResources(this._countCASupine, "_countCASupine");
            this._countCASupine.Top = 0.5625F;
            this._countCASupine.Width = 0.4375F;
            // 
            // _countHypSupine
            // 
            this._countHypSupine.Border.BottomColor = System.Drawing.Color.Black;
            this._countHypSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypSupine.Border.LeftColor = System.Drawing.Color.Black;
            this._countHypSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypSupine.Border.RightColor = System.Drawing.Color.Black;
            this._countHypSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypSupine.Border.TopColor = System.Drawing.Color.Black;
            this._countHypSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypSupine.Height = 0.1875F;
            this._countHypSupine.HyperLink = null;
            this._countHypSupine.Left = 3.1875F;
            this._countHypSupine.Name = "_countHypSupine";
            resources.ApplyResources(this._countHypSupine, "_countHypSupine");
            this._countHypSupine.Top = 0.5625F;
            this._countHypSupine.Width = 0.4375F;
            // 
            // _indexAHSupine
            // 
            this._indexAHSupine.Border.BottomColor = System.Drawing.Color.Black;
            this._indexAHSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHSupine.Border.LeftColor = System.Drawing.Color.Black;
            this._indexAHSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHSupine.Border.RightColor = System.Drawing.Color.Black;
            this._indexAHSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHSupine.Border.TopColor = System.Drawing.Color.Black;
            this._indexAHSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHSupine.Height = 0.1875F;
            this._indexAHSupine.HyperLink = null;
            this._indexAHSupine.Left = 3.625F;
            this._indexAHSupine.Name = "_indexAHSupine";
            resources.ApplyResources(this._indexAHSupine, "_indexAHSupine");
            this._indexAHSupine.Top = 0.5625F;
            this._indexAHSupine.Width = 0.4375F;
            // 
            // _indexOASupine
            // 
            this._indexOASupine.Border.BottomColor = System.Drawing.Color.Black;
            this._indexOASupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOASupine.Border.LeftColor = System.Drawing.Color.Black;
            this._indexOASupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOASupine.Border.RightColor = System.Drawing.Color.Black;
            this._indexOASupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOASupine.Border.TopColor = System.Drawing.Color.Black;
            this._indexOASupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOASupine.Height = 0.1875F;
            this._indexOASupine.HyperLink = null;
            this._indexOASupine.Left = 4.0625F;
            this._indexOASupine.Name = "_indexOASupine";
            resources.ApplyResources(this._indexOASupine, "_indexOASupine");
            this._indexOASupine.Top = 0.5625F;
            this._indexOASupine.Width = 0.4375F;
            // 
            // _indexCASupine
            // 
            this._indexCASupine.Border.BottomColor = System.Drawing.Color.Black;
            this._indexCASupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCASupine.Border.LeftColor = System.Drawing.Color.Black;
            this._indexCASupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCASupine.Border.RightColor = System.Drawing.Color.Black;
            this._indexCASupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCASupine.Border.TopColor = System.Drawing.Color.Black;
            this._indexCASupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCASupine.Height = 0.1875F;
            this._indexCASupine.HyperLink = null;
            this._indexCASupine.Left = 4.5F;
            this._indexCASupine.Name = "_indexCASupine";
            resources.ApplyResources(this._indexCASupine, "_indexCASupine");
            this._indexCASupine.Top = 0.5625F;
            this._indexCASupine.Width = 0.4375F;
            // 
            // _indexHypSupine
            // 
            this._indexHypSupine.Border.BottomColor = System.Drawing.Color.Black;
            this._indexHypSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypSupine.Border.LeftColor = System.Drawing.Color.Black;
            this._indexHypSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypSupine.Border.RightColor = System.Drawing.Color.Black;
            this._indexHypSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypSupine.Border.TopColor = System.Drawing.Color.Black;
            this._indexHypSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypSupine.Height = 0.1875F;
            this._indexHypSupine.HyperLink = null;
            this._indexHypSupine.Left = 4.9375F;
            this._indexHypSupine.Name = "_indexHypSupine";
            resources.ApplyResources(this._indexHypSupine, "_indexHypSupine");
            this._indexHypSupine.Top = 0.5625F;
            this._indexHypSupine.Width = 0.4375F;
            // 
            // _durationSupine
            // 
            this._durationSupine.Border.BottomColor = System.Drawing.Color.Black;
            this._durationSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationSupine.Border.LeftColor = System.Drawing.Color.Black;
            this._durationSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationSupine.Border.RightColor = System.Drawing.Color.Black;
            this._durationSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationSupine.Border.TopColor = System.Drawing.Color.Black;
            this._durationSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationSupine.Height = 0.1875F;
            this._durationSupine.HyperLink = null;
            this._durationSupine.Left = 1.0625F;
            this._durationSupine.Name = "_durationSupine";
            resources.ApplyResources(this._durationSupine, "_durationSupine");
            this._durationSupine.Top = 0.5625F;
            this._durationSupine.Width = 0.8125F;
            // 
            // _indexDesatSupine
            // 
            this._indexDesatSupine.Border.BottomColor = System.Drawing.Color.Black;
            this._indexDesatSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatSupine.Border.LeftColor = System.Drawing.Color.Black;
            this._indexDesatSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatSupine.Border.RightColor = System.Drawing.Color.Black;
            this._indexDesatSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatSupine.Border.TopColor = System.Drawing.Color.Black;
            this._indexDesatSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatSupine.Height = 0.1875F;
            this._indexDesatSupine.HyperLink = null;
            this._indexDesatSupine.Left = 5.875F;
            this._indexDesatSupine.Name = "_indexDesatSupine";
            resources.ApplyResources(this._indexDesatSupine, "_indexDesatSupine");
            this._indexDesatSupine.Top = 0.5625F;
            this._indexDesatSupine.Width = 0.5F;
            // 
            // _countDesatSupine
            // 
            this._countDesatSupine.Border.BottomColor = System.Drawing.Color.Black;
            this._countDesatSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatSupine.Border.LeftColor = System.Drawing.Color.Black;
            this._countDesatSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatSupine.Border.RightColor = System.Drawing.Color.Black;
            this._countDesatSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatSupine.Border.TopColor = System.Drawing.Color.Black;
            this._countDesatSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatSupine.Height = 0.1875F;
            this._countDesatSupine.HyperLink = null;
            this._countDesatSupine.Left = 5.375F;
            this._countDesatSupine.Name = "_countDesatSupine";
            resources.ApplyResources(this._countDesatSupine, "_countDesatSupine");
            this._countDesatSupine.Top = 0.5625F;
            this._countDesatSupine.Width = 0.5F;
            // 
            // _countAHProne
            // 
            this._countAHProne.Border.BottomColor = System.Drawing.Color.Black;
            this._countAHProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHProne.Border.LeftColor = System.Drawing.Color.Black;
            this._countAHProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHProne.Border.RightColor = System.Drawing.Color.Black;
            this._countAHProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHProne.Border.TopColor = System.Drawing.Color.Black;
            this._countAHProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHProne.Height = 0.1875F;
            this._countAHProne.HyperLink = null;
            this._countAHProne.Left = 1.875F;
            this._countAHProne.Name = "_countAHProne";
            resources.ApplyResources(this._countAHProne, "_countAHProne");
            this._countAHProne.Top = 0.75F;
            this._countAHProne.Width = 0.4375F;
            // 
            // _countOAProne
            // 
            this._countOAProne.Border.BottomColor = System.Drawing.Color.Black;
            this._countOAProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOAProne.Border.LeftColor = System.Drawing.Color.Black;
            this._countOAProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOAProne.Border.RightColor = System.Drawing.Color.Black;
            this._countOAProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOAProne.Border.TopColor = System.Drawing.Color.Black;
            this._countOAProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOAProne.Height = 0.1875F;
            this._countOAProne.HyperLink = null;
            this._countOAProne.Left = 2.3125F;
            this._countOAProne.Name = "_countOAProne";
            resources.ApplyResources(this._countOAProne, "_countOAProne");
            this._countOAProne.Top = 0.75F;
            this._countOAProne.Width = 0.4375F;
            // 
            // _countCAProne
            // 
            this._countCAProne.Border.BottomColor = System.Drawing.Color.Black;
            this._countCAProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCAProne.Border.LeftColor = System.Drawing.Color.Black;
            this._countCAProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCAProne.Border.RightColor = System.Drawing.Color.Black;
            this._countCAProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCAProne.Border.TopColor = System.Drawing.Color.Black;
            this._countCAProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCAProne.Height = 0.1875F;
            this._countCAProne.HyperLink = null;
            this._countCAProne.Left = 2.75F;
            this._countCAProne.Name = "_countCAProne";
            resources.ApplyResources(this._countCAProne, "_countCAProne");
            this._countCAProne.Top = 0.75F;
            this._countCAProne.Width = 0.4375F;
            // 
            // _countHypProne
            // 
            this._countHypProne.Border.BottomColor = System.Drawing.Color.Black;
            this._countHypProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypProne.Border.LeftColor = System.Drawing.Color.Black;
            this._countHypProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypProne.Border.RightColor = System.Drawing.Color.Black;
            this._countHypProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypProne.Border.TopColor = System.Drawing.Color.Black;
            this._countHypProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypProne.Height = 0.1875F;
            this._countHypProne.HyperLink = null;
            this._countHypProne.Left = 3.1875F;
            this._countHypProne.Name = "_countHypProne";
            resources.ApplyResources(this._countHypProne, "_countHypProne");
            this._countHypProne.Top = 0.75F;
            this._countHypProne.Width = 0.4375F;
            // 
            // _indexAHProne
            // 
            this._indexAHProne.Border.BottomColor = System.Drawing.Color.Black;
            this._indexAHProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHProne.Border.LeftColor = System.Drawing.Color.Black;
            this._indexAHProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHProne.Border.RightColor = System.Drawing.Color.Black;
            this._indexAHProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHProne.Border.TopColor = System.Drawing.Color.Black;
            this._indexAHProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHProne.Height = 0.1875F;
            this._indexAHProne.HyperLink = null;
            this._indexAHProne.Left = 3.625F;
            this._indexAHProne.Name = "_indexAHProne";
            resources.ApplyResources(this._indexAHProne, "_indexAHProne");
            this._indexAHProne.Top = 0.75F;
            this._indexAHProne.Width = 0.4375F;
            // 
            // _indexOAProne
            // 
            this._indexOAProne.Border.BottomColor = System.Drawing.Color.Black;
            this._indexOAProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOAProne.Border.LeftColor = System.Drawing.Color.Black;
            this._indexOAProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOAProne.Border.RightColor = System.Drawing.Color.Black;
            this._indexOAProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOAProne.Border.TopColor = System.Drawing.Color.Black;
            this._indexOAProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOAProne.Height = 0.1875F;
            this._indexOAProne.HyperLink = null;
            this._indexOAProne.Left = 4.0625F;
            this._indexOAProne.Name = "_indexOAProne";
            resources.ApplyResources(this._indexOAProne, "_indexOAProne");
            this._indexOAProne.Top = 0.75F;
            this._indexOAProne.Width = 0.4375F;
            // 
            // _indexCAProne
            // 
            this._indexCAProne.Border.BottomColor = System.Drawing.Color.Black;
            this._indexCAProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCAProne.Border.LeftColor = System.Drawing.Color.Black;
            this._indexCAProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCAProne.Border.RightColor = System.Drawing.Color.Black;
            this._indexCAProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCAProne.Border.TopColor = System.Drawing.Color.Black;
            this._indexCAProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCAProne.Height = 0.1875F;
            this._indexCAProne.HyperLink = null;
            this._indexCAProne.Left = 4.5F;
            this._indexCAProne.Name = "_indexCAProne";
            resources.ApplyResources(this._indexCAProne, "_indexCAProne");
            this._indexCAProne.Top = 0.75F;
            this._indexCAProne.Width = 0.4375F;
            // 
            // _indexHypProne
            // 
            this._indexHypProne.Border.BottomColor = System.Drawing.Color.Black;
            this._indexHypProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypProne.Border.LeftColor = System.Drawing.Color.Black;
            this._indexHypProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypProne.Border.RightColor = System.Drawing.Color.Black;
            this._indexHypProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypProne.Border.TopColor = System.Drawing.Color.Black;
            this._indexHypProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypProne.Height = 0.1875F;
            this._indexHypProne.HyperLink = null;
            this._indexHypProne.Left = 4.9375F;
            this._indexHypProne.Name = "_indexHypProne";
            resources.ApplyResources(this._indexHypProne, "_indexHypProne");
            this._indexHypProne.Top = 0.75F;
            this._indexHypProne.Width = 0.4375F;
            // 
            // _durationProne
            // 
            this._durationProne.Border.BottomColor = System.Drawing.Color.Black;
            this._durationProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationProne.Border.LeftColor = System.Drawing.Color.Black;
            this._durationProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationProne.Border.RightColor = System.Drawing.Color.Black;
            this._durationProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationProne.Border.TopColor = System.Drawing.Color.Black;
            this._durationProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationProne.Height = 0.1875F;
            this._durationProne.HyperLink = null;
            this._durationProne.Left = 1.0625F;
            this._durationProne.Name = "_durationProne";
            resources.ApplyResources(this._durationProne, "_durationProne");
            this._durationProne.Top = 0.75F;
            this._durationProne.Width = 0.8125F;
            // 
            // _indexDesatProne
            // 
            this._indexDesatProne.Border.BottomColor = System.Drawing.Color.Black;
            this._indexDesatProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatProne.Border.LeftColor = System.Drawing.Color.Black;
            this._indexDesatProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatProne.Border.RightColor = System.Drawing.Color.Black;
            this._indexDesatProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatProne.Border.TopColor = System.Drawing.Color.Black;
            this._indexDesatProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatProne.Height = 0.1875F;
            this._indexDesatProne.HyperLink = null;
            this._indexDesatProne.Left = 5.875F;
            this._indexDesatProne.Name = "_indexDesatProne";
            resources.ApplyResources(this._indexDesatProne, "_indexDesatProne");
            this._indexDesatProne.Top = 0.75F;
            this._indexDesatProne.Width = 0.5F;
            // 
            // _countDesatProne
            // 
            this._countDesatProne.Border.BottomColor = System.Drawing.Color.Black;
            this._countDesatProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatProne.Border.LeftColor = System.Drawing.Color.Black;
            this._countDesatProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatProne.Border.RightColor = System.Drawing.Color.Black;
            this._countDesatProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatProne.Border.TopColor = System.Drawing.Color.Black;
            this._countDesatProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatProne.Height = 0.1875F;
            this._countDesatProne.HyperLink = null;
            this._countDesatProne.Left = 5.375F;
            this._countDesatProne.Name = "_countDesatProne";
            resources.ApplyResources(this._countDesatProne, "_countDesatProne");
            this._countDesatProne.Top = 0.75F;
            this._countDesatProne.Width = 0.5F;
            // 
            // _countAHLeft
            // 
            this._countAHLeft.Border.BottomColor = System.Drawing.Color.Black;
            this._countAHLeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHLeft.Border.LeftColor = System.Drawing.Color.Black;
            this._countAHLeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHLeft.Border.RightColor = System.Drawing.Color.Black;
            this._countAHLeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHLeft.Border.TopColor = System.Drawing.Color.Black;
            this._countAHLeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHLeft.Height = 0.1875F;
            this._countAHLeft.HyperLink = null;
            this._countAHLeft.Left = 1.875F;
            this._countAHLeft.Name = "_countAHLeft";
            resources.ApplyResources(this._countAHLeft, "_countAHLeft");
            this._countAHLeft.Top = 0.9375F;
            this._countAHLeft.Width = 0.4375F;
            // 
            // _countOALeft
            // 
            this._countOALeft.Border.BottomColor = System.Drawing.Color.Black;
            this._countOALeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOALeft.Border.LeftColor = System.Drawing.Color.Black;
            this._countOALeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOALeft.Border.RightColor = System.Drawing.Color.Black;
            this._countOALeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOALeft.Border.TopColor = System.Drawing.Color.Black;
            this._countOALeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOALeft.Height = 0.1875F;
            this._countOALeft.HyperLink = null;
            this._countOALeft.Left = 2.3125F;
            this._countOALeft.Name = "_countOALeft";
            resources.ApplyResources(this._countOALeft, "_countOALeft");
            this._countOALeft.Top = 0.9375F;
            this._countOALeft.Width = 0.4375F;
            // 
            // _countCALeft
            // 
            this._countCALeft.Border.BottomColor = System.Drawing.Color.Black;
            this._countCALeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCALeft.Border.LeftColor = System.Drawing.Color.Black;
            this._countCALeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCALeft.Border.RightColor = System.Drawing.Color.Black;
            this._countCALeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCALeft.Border.TopColor = System.Drawing.Color.Black;
            this._countCALeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCALeft.Height = 0.1875F;
            this._countCALeft.HyperLink = null;
            this._countCALeft.Left = 2.75F;
            this._countCALeft.Name = "_countCALeft";
            resources.ApplyResources(this._countCALeft, "_countCALeft");
            this._countCALeft.Top = 0.9375F;
            this._countCALeft.Width = 0.4375F;
            // 
            // _countHypLeft
            // 
            this._countHypLeft.Border.BottomColor = System.Drawing.Color.Black;
            this._countHypLeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypLeft.Border.LeftColor = System.Drawing.Color.Black;
            this._countHypLeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypLeft.Border.RightColor = System.Drawing.Color.Black;
            this._countHypLeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypLeft.Border.TopColor = System.Drawing.Color.Black;
            this._countHypLeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypLeft.Height = 0.1875F;
            this._countHypLeft.HyperLink = null;
            this._countHypLeft.Left = 3.1875F;
            this._countHypLeft.Name = "_countHypLeft";
            resources.ApplyResources(this._countHypLeft, "_countHypLeft");
            this._countHypLeft.Top = 0.9375F;
            this._countHypLeft.Width = 0.4375F;
            // 
            // _indexAHLeft
            // 
            this._indexAHLeft.Border.BottomColor = System.Drawing.Color.Black;
            this._indexAHLeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHLeft.Border.LeftColor = System.Drawing.Color.Black;
            this._indexAHLeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHLeft.Border.RightColor = System.Drawing.Color.Black;
            this._indexAHLeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHLeft.Border.TopColor = System.Drawing.Color.Black;
            this._indexAHLeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHLeft.Height = 0.1875F;
            this._indexAHLeft.HyperLink = null;
            this._indexAHLeft.Left = 3.625F;
            this._indexAHLeft.Name = "_indexAHLeft";
            resources.ApplyResources(this._indexAHLeft, "_indexAHLeft");
            this._indexAHLeft.Top = 0.9375F;
            this._indexAHLeft.Width = 0.4375F;
            // 
            // _indexOALeft
            // 
            this._indexOALeft.Border.BottomColor = System.Drawing.Color.Black;
            this._indexOALeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOALeft.Border.LeftColor = System.Drawing.Color.Black;
            this._indexOALeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOALeft.Border.RightColor = System.Drawing.Color.Black;
            this._indexOALeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOALeft.Border.TopColor = System.Drawing.Color.Black;
            this._indexOALeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOALeft.Height = 0.1875F;
            this._indexOALeft.HyperLink = null;
            this._indexOALeft.Left = 4.0625F;
            this._indexOALeft.Name = "_indexOALeft";
            resources.ApplyResources(this._indexOALeft, "_indexOALeft");
            this._indexOALeft.Top = 0.9375F;
            this._indexOALeft.Width = 0.4375F;
            // 
            // _indexCALeft
            // 
            this._indexCALeft.Border.BottomColor = System.Drawing.Color.Black;
            this._indexCALeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCALeft.Border.LeftColor = System.Drawing.Color.Black;
            this._indexCALeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCALeft.Border.RightColor = System.Drawing.Color.Black;
            this._indexCALeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCALeft.Border.TopColor = System.Drawing.Color.Black;
            this._indexCALeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCALeft.Height = 0.1875F;
            this._indexCALeft.HyperLink = null;
            this._indexCALeft.Left = 4.5F;
            this._indexCALeft.Name = "_indexCALeft";
            resources.ApplyResources(this._indexCALeft, "_indexCALeft");
            this._indexCALeft.Top = 0.9375F;
            this._indexCALeft.Width = 0.4375F;
            // 
            // _indexHypLeft
            // 
            this._indexHypLeft.Border.BottomColor = System.Drawing.Color.Black;
            this._indexHypLeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypLeft.Border.LeftColor = System.Drawing.Color.Black;
            this._indexHypLeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypLeft.Border.RightColor = System.Drawing.Color.Black;
            this._indexHypLeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypLeft.Border.TopColor = System.Drawing.Color.Black;
            this._indexHypLeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypLeft.Height = 0.1875F;
            this._indexHypLeft.HyperLink = null;
            this._indexHypLeft.Left = 4.9375F;
            this._indexHypLeft.Name = "_indexHypLeft";
            resources.ApplyResources(this._indexHypLeft, "_indexHypLeft");
            this._indexHypLeft.Top = 0.9375F;
            this._indexHypLeft.Width = 0.4375F;
            // 
            // _durationLeft
            // 
            this._durationLeft.Border.BottomColor = System.Drawing.Color.Black;
            this._durationLeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationLeft.Border.LeftColor = System.Drawing.Color.Black;
            this._durationLeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationLeft.Border.RightColor = System.Drawing.Color.Black;
            this._durationLeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationLeft.Border.TopColor = System.Drawing.Color.Black;
            this._durationLeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationLeft.Height = 0.1875F;
            this._durationLeft.HyperLink = null;
            this._durationLeft.Left = 1.0625F;
            this._durationLeft.Name = "_durationLeft";
            resources.ApplyResources(this._durationLeft, "_durationLeft");
            this._durationLeft.Top = 0.9375F;
            this._durationLeft.Width = 0.8125F;
            // 
            // _indexDesatLeft
            // 
            this._indexDesatLeft.Border.BottomColor = System.Drawing.Color.Black;
            this._indexDesatLeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatLeft.Border.LeftColor = System.Drawing.Color.Black;
            this._indexDesatLeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatLeft.Border.RightColor = System.Drawing.Color.Black;
            this._indexDesatLeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatLeft.Border.TopColor = System.Drawing.Color.Black;
            this._indexDesatLeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatLeft.Height = 0.1875F;
            this._indexDesatLeft.HyperLink = null;
            this._indexDesatLeft.Left = 5.875F;
            this._indexDesatLeft.Name = "_indexDesatLeft";
            resources.ApplyResources(this._indexDesatLeft, "_indexDesatLeft");
            this._indexDesatLeft.Top = 0.9375F;
            this._indexDesatLeft.Width = 0.5F;
            // 
            // _countDesatLeft
            // 
            this._countDesatLeft.Border.BottomColor = System.Drawing.Color.Black;
            this._countDesatLeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatLeft.Border.LeftColor = System.Drawing.Color.Black;
            this._countDesatLeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatLeft.Border.RightColor = System.Drawing.Color.Black;
            this._countDesatLeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatLeft.Border.TopColor = System.Drawing.Color.Black;
            this._countDesatLeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatLeft.Height = 0.1875F;
            this._countDesatLeft.HyperLink = null;
            this._countDesatLeft.Left = 5.375F;
            this._countDesatLeft.Name = "_countDesatLeft";
            resources.ApplyResources(this._countDesatLeft, "_countDesatLeft");
            this._countDesatLeft.Top = 0.9375F;
            this._countDesatLeft.Width = 0.5F;
            // 
            // _countAHRight
            // 
            this._countAHRight.Border.BottomColor = System.Drawing.Color.Black;
            this._countAHRight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHRight.Border.LeftColor = System.Drawing.Color.Black;
            this._countAHRight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHRight.Border.RightColor = System.Drawing.Color.Black;
            this._countAHRight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHRight.Border.TopColor = System.Drawing.Color.Black;
            this._countAHRight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countAHRight.Height = 0.1875F;
            this._countAHRight.HyperLink = null;
            this._countAHRight.Left = 1.875F;
            this._countAHRight.Name = "_countAHRight";
            resources.ApplyResources(this._countAHRight, "_countAHRight");
            this._countAHRight.Top = 1.125F;
            this._countAHRight.Width = 0.4375F;
            // 
            // _countOARight
            // 
            this._countOARight.Border.BottomColor = System.Drawing.Color.Black;
            this._countOARight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOARight.Border.LeftColor = System.Drawing.Color.Black;
            this._countOARight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOARight.Border.RightColor = System.Drawing.Color.Black;
            this._countOARight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOARight.Border.TopColor = System.Drawing.Color.Black;
            this._countOARight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countOARight.Height = 0.1875F;
            this._countOARight.HyperLink = null;
            this._countOARight.Left = 2.3125F;
            this._countOARight.Name = "_countOARight";
            resources.ApplyResources(this._countOARight, "_countOARight");
            this._countOARight.Top = 1.125F;
            this._countOARight.Width = 0.4375F;
            // 
            // _countCARight
            // 
            this._countCARight.Border.BottomColor = System.Drawing.Color.Black;
            this._countCARight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCARight.Border.LeftColor = System.Drawing.Color.Black;
            this._countCARight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCARight.Border.RightColor = System.Drawing.Color.Black;
            this._countCARight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCARight.Border.TopColor = System.Drawing.Color.Black;
            this._countCARight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countCARight.Height = 0.1875F;
            this._countCARight.HyperLink = null;
            this._countCARight.Left = 2.75F;
            this._countCARight.Name = "_countCARight";
            resources.ApplyResources(this._countCARight, "_countCARight");
            this._countCARight.Top = 1.125F;
            this._countCARight.Width = 0.4375F;
            // 
            // _countHypRight
            // 
            this._countHypRight.Border.BottomColor = System.Drawing.Color.Black;
            this._countHypRight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypRight.Border.LeftColor = System.Drawing.Color.Black;
            this._countHypRight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypRight.Border.RightColor = System.Drawing.Color.Black;
            this._countHypRight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypRight.Border.TopColor = System.Drawing.Color.Black;
            this._countHypRight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countHypRight.Height = 0.1875F;
            this._countHypRight.HyperLink = null;
            this._countHypRight.Left = 3.1875F;
            this._countHypRight.Name = "_countHypRight";
            resources.ApplyResources(this._countHypRight, "_countHypRight");
            this._countHypRight.Top = 1.125F;
            this._countHypRight.Width = 0.4375F;
            // 
            // _indexAHRight
            // 
            this._indexAHRight.Border.BottomColor = System.Drawing.Color.Black;
            this._indexAHRight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHRight.Border.LeftColor = System.Drawing.Color.Black;
            this._indexAHRight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHRight.Border.RightColor = System.Drawing.Color.Black;
            this._indexAHRight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHRight.Border.TopColor = System.Drawing.Color.Black;
            this._indexAHRight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexAHRight.Height = 0.1875F;
            this._indexAHRight.HyperLink = null;
            this._indexAHRight.Left = 3.625F;
            this._indexAHRight.Name = "_indexAHRight";
            resources.ApplyResources(this._indexAHRight, "_indexAHRight");
            this._indexAHRight.Top = 1.125F;
            this._indexAHRight.Width = 0.4375F;
            // 
            // _indexOARight
            // 
            this._indexOARight.Border.BottomColor = System.Drawing.Color.Black;
            this._indexOARight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOARight.Border.LeftColor = System.Drawing.Color.Black;
            this._indexOARight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOARight.Border.RightColor = System.Drawing.Color.Black;
            this._indexOARight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOARight.Border.TopColor = System.Drawing.Color.Black;
            this._indexOARight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexOARight.Height = 0.1875F;
            this._indexOARight.HyperLink = null;
            this._indexOARight.Left = 4.0625F;
            this._indexOARight.Name = "_indexOARight";
            resources.ApplyResources(this._indexOARight, "_indexOARight");
            this._indexOARight.Top = 1.125F;
            this._indexOARight.Width = 0.4375F;
            // 
            // _indexCARight
            // 
            this._indexCARight.Border.BottomColor = System.Drawing.Color.Black;
            this._indexCARight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCARight.Border.LeftColor = System.Drawing.Color.Black;
            this._indexCARight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCARight.Border.RightColor = System.Drawing.Color.Black;
            this._indexCARight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCARight.Border.TopColor = System.Drawing.Color.Black;
            this._indexCARight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexCARight.Height = 0.1875F;
            this._indexCARight.HyperLink = null;
            this._indexCARight.Left = 4.5F;
            this._indexCARight.Name = "_indexCARight";
            resources.ApplyResources(this._indexCARight, "_indexCARight");
            this._indexCARight.Top = 1.125F;
            this._indexCARight.Width = 0.4375F;
            // 
            // _indexHypRight
            // 
            this._indexHypRight.Border.BottomColor = System.Drawing.Color.Black;
            this._indexHypRight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypRight.Border.LeftColor = System.Drawing.Color.Black;
            this._indexHypRight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypRight.Border.RightColor = System.Drawing.Color.Black;
            this._indexHypRight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypRight.Border.TopColor = System.Drawing.Color.Black;
            this._indexHypRight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexHypRight.Height = 0.1875F;
            this._indexHypRight.HyperLink = null;
            this._indexHypRight.Left = 4.9375F;
            this._indexHypRight.Name = "_indexHypRight";
            resources.ApplyResources(this._indexHypRight, "_indexHypRight");
            this._indexHypRight.Top = 1.125F;
            this._indexHypRight.Width = 0.4375F;
            // 
            // _durationRight
            // 
            this._durationRight.Border.BottomColor = System.Drawing.Color.Black;
            this._durationRight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationRight.Border.LeftColor = System.Drawing.Color.Black;
            this._durationRight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationRight.Border.RightColor = System.Drawing.Color.Black;
            this._durationRight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationRight.Border.TopColor = System.Drawing.Color.Black;
            this._durationRight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._durationRight.Height = 0.1875F;
            this._durationRight.HyperLink = null;
            this._durationRight.Left = 1.0625F;
            this._durationRight.Name = "_durationRight";
            resources.ApplyResources(this._durationRight, "_durationRight");
            this._durationRight.Top = 1.125F;
            this._durationRight.Width = 0.8125F;
            // 
            // _indexDesatRight
            // 
            this._indexDesatRight.Border.BottomColor = System.Drawing.Color.Black;
            this._indexDesatRight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatRight.Border.LeftColor = System.Drawing.Color.Black;
            this._indexDesatRight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatRight.Border.RightColor = System.Drawing.Color.Black;
            this._indexDesatRight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatRight.Border.TopColor = System.Drawing.Color.Black;
            this._indexDesatRight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._indexDesatRight.Height = 0.1875F;
            this._indexDesatRight.HyperLink = null;
            this._indexDesatRight.Left = 5.875F;
            this._indexDesatRight.Name = "_indexDesatRight";
            resources.ApplyResources(this._indexDesatRight, "_indexDesatRight");
            this._indexDesatRight.Top = 1.125F;
            this._indexDesatRight.Width = 0.5F;
            // 
            // _countDesatRight
            // 
            this._countDesatRight.Border.BottomColor = System.Drawing.Color.Black;
            this._countDesatRight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatRight.Border.LeftColor = System.Drawing.Color.Black;
            this._countDesatRight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatRight.Border.RightColor = System.Drawing.Color.Black;
            this._countDesatRight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatRight.Border.TopColor = System.Drawing.Color.Black;
            this._countDesatRight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._countDesatRight.Height = 0.1875F;
            this._countDesatRight.HyperLink = null;
            this._countDesatRight.Left = 5.375F;
            this._countDesatRight.Name = "_countDesatRight";
            resources.ApplyResources(this._countDesatRight, "_countDesatRight");
            this._countDesatRight.Top = 1.125F;
            this._countDesatRight.Width = 0.5F;
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.label1,
            this.label2,
            this.label3,
            this.label4,
            this.label5,
            this.label6,
            this.label7,
            this.label8,
            this.label10,
            this.label11,
            this.label12,
            this.label13,
            this.label14,
            this.label15,
            this.label16,
            this.label17,
            this.label18,
            this.label19,
            this.label9,
            this.label20,
            this.label21,
            this._countAHAll,
            this._countOAAll,
            this._countCAAll,
            this._countHypAll,
            this._indexAHAll,
            this._indexOAAll,
            this._indexCAAll,
            this._indexHypAll,
            this._durationAll,
            this._indexDesatAll,
            this._countDesatAll,
            this._countAHSupine,
            this._countOASupine,
            this._countCASupine,
            this._countHypSupine,
            this._indexAHSupine,
            this._indexOASupine,
            this._indexCASupine,
            this._indexHypSupine,
            this._durationSupine,
            this._indexDesatSupine,
            this._countDesatSupine,
            this._countAHProne,
            this._countOAProne,
            this._countCAProne,
            this._countHypProne,
            this._indexAHProne,
            this._indexOAProne,
            this._indexCAProne,
            this._indexHypProne,
            this._durationProne,
            this._indexDesatProne,
            this._countDesatProne,
            this._countAHLeft,
            this._countOALeft,
            this._countCALeft,
            this._countHypLeft,
            this._indexAHLeft,
            this._indexOALeft,
            this._indexCALeft,
            this._indexHypLeft,
            this._durationLeft,
            this._indexDesatLeft,
            this._countDesatLeft,
            this._countAHRight,
            this._countOARight,
            this._countCARight,
            this._countHypRight,
            this._indexAHRight,
            this._indexOARight,
            this._indexCARight,
            this._indexHypRight,
            this._durationRight,
            this._indexDesatRight,
            this._countDesatRight,
            this.line1,
            this.line2,
            this.line3});
            this.detail.Height = 1.354167F;
            this.detail.KeepTogether = true;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.detail_Format);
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
            this.line1.Left = 0.0625F;
            this.line1.LineWeight = 0F;
            this.line1.Name = "line1";
            this.line1.Top = 0.375F;
            this.line1.Width = 6.375F;
            this.line1.X1 = 0.0625F;
            this.line1.X2 = 6.4375F;
            this.line1.Y1 = 0.375F;
            this.line1.Y2 = 0.375F;
            // 
            // line2
            // 
            this.line2.Border.BottomColor = System.Drawing.Color.Black;
            this.line2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line2.Border.LeftColor = System.Drawing.Color.Black;
            this.line2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line2.Border.RightColor = System.Drawing.Color.Black;
            this.line2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line2.Border.TopColor = System.Drawing.Color.Black;
            this.line2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line2.Height = 0F;
            this.line2.Left = 0.0625F;
            this.line2.LineWeight = 0F;
            this.line2.Name = "line2";
            this.line2.Top = 1.3125F;
            this.line2.Width = 6.375F;
            this.line2.X1 = 0.0625F;
            this.line2.X2 = 6.4375F;
            this.line2.Y1 = 1.3125F;
            this.line2.Y2 = 1.3125F;
            // 
            // line3
            // 
            this.line3.Border.BottomColor = System.Drawing.Color.Black;
            this.line3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line3.Border.LeftColor = System.Drawing.Color.Black;
            this.line3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line3.Border.RightColor = System.Drawing.Color.Black;
            this.line3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line3.Border.TopColor = System.Drawing.Color.Black;
            this.line3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line3.Height = 1.3125F;
            this.line3.Left = 1.0625F;
            this.line3.LineWeight = 0F;
            this.line3.Name = "line3";
            this.line3.Top = 0F;
            this.line3.Width = 0F;
            this.line3.X1 = 1.0625F;
            this.line3.X2 = 1.0625F;
            this.line3.Y1 = 0F;
            this.line3.Y2 = 1.3125F;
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
            // PositionSummaryReportPart
            // 
            this.MasterReport = false;
            this.CalculatedFields.Add(this.field1);
            this.CalculatedFields.Add(this.field2);
            this.PageSettings.PaperHeight = 10.5F;
            this.PageSettings.PaperWidth = 7.25F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countAHAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countOAAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countCAAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countHypAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexAHAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexOAAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexCAAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexHypAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._durationAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexDesatAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countDesatAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countAHSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countOASupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countCASupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countHypSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexAHSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexOASupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexCASupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexHypSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._durationSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexDesatSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countDesatSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countAHProne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countOAProne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countCAProne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countHypProne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexAHProne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexOAProne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexCAProne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexHypProne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._durationProne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexDesatProne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countDesatProne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countAHLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countOALeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countCALeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countHypLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexAHLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexOALeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexCALeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexHypLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._durationLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexDesatLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countDesatLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countAHRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countOARight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countCARight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countHypRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexAHRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexOARight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexCARight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexHypRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._durationRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexDesatRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countDesatRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}
