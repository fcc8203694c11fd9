/*
 * Fills a table of arousal counts and hourly indices from the in-bed statistics, split into three
 * column groups: all, supine and REM. When the detail section formats, OnFormat reads
 * StatsInPeriod.InBed and writes a count cell and an index cell for each arousal kind in each
 * group, overwriting the "-" text the layout starts with. Each named kind is also collected into a
 * list, and the "Other Arousal" row is built from arousal markers that match none of them.
 * StatsInPeriod must be assigned before the report runs, because OnFormat reads it without
 * checking for null.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using System;
using System.Collections.Generic;
using DataDynamics.ActiveReports;
using System.ComponentModel;
namespace BraneRix.PSGReportParts.AASM
{
    public partial class AasmArousalEvents : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        /// <summary>
        /// InitializeComponent builds the label grid and hooks OnFormat to the detail section's
        /// Format event, so constructing the part is enough to make the cells fill themselves when
        /// the report runs.
        /// </summary>
        public AasmArousalEvents()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region IReportPart Members

        /// <summary>
        /// Source of every number in the table; only its InBed statistics are read, and the supine
        /// and REM columns are subsets taken from those.
        /// </summary>
        public StatsInPeriod StatsInPeriod { get; set; }

        public IReportContext Context { get; set; }

        public bool KeepWithNext
        {
            // Fixed at false; nothing in this class changes it.
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Every cell follows one pattern. The count cell takes Periods.Count through
        /// ReportFormat.Count. The index cell takes Periods.CountPerHour through ReportFormat.Index
        /// with false. For the supine and REM columns, the statistics are first narrowed with
        /// total[...] before the marker lookup.
        /// </summary>
        private void OnFormat(object sender, EventArgs e)
        {
            IStatistics total = StatsInPeriod.InBed;

            // The Total row uses the broad Types.Arousal type, so it counts every arousal marker,
            // including those shown in the named rows and in the Other row.
            _totalCount.Text = ReportFormat.Count(total.Markers[Types.Arousal].Periods.Count);
            _totalCountSup.Text = ReportFormat.Count(total[FullTypes.Position.Supine].Markers[Types.Arousal].Periods.Count);
            _totalCountRem.Text = ReportFormat.Count(total[FullTypes.Sleep.REM].Markers[Types.Arousal].Periods.Count);
            _totalIndex.Text = ReportFormat.Index(total.Markers[Types.Arousal].Periods.CountPerHour, false);
            _totalIndexSup.Text = ReportFormat.Index(total[FullTypes.Position.Supine].Markers[Types.Arousal].Periods.CountPerHour, false);
            _totalIndexRem.Text = ReportFormat.Index(total[FullTypes.Sleep.REM].Markers[Types.Arousal].Periods.CountPerHour, false);

            // Gathers the expression of each named row, so the Other row can exclude them all. A
            // new named row must add its expression here too. Otherwise its markers also show up
            // under Other.
            List<Expression> userDefList = new List<Expression>();

            _spontaneousCount.Text = ReportFormat.Count(total.Markers[FullTypes.Arousal.Spontaneous].Periods.Count);
            _spontaneousCountSup.Text = ReportFormat.Count(total[FullTypes.Position.Supine].Markers[FullTypes.Arousal.Spontaneous].Periods.Count);
            _spontaneousCountRem.Text = ReportFormat.Count(total[FullTypes.Sleep.REM].Markers[FullTypes.Arousal.Spontaneous].Periods.Count);
            _spontaneousIndex.Text = ReportFormat.Index(total.Markers[FullTypes.Arousal.Spontaneous].Periods.CountPerHour, false);
            _spontaneousIndexSup.Text = ReportFormat.Index(total[FullTypes.Position.Supine].Markers[FullTypes.Arousal.Spontaneous].Periods.CountPerHour, false);
            _spontaneousIndexRem.Text = ReportFormat.Index(total[FullTypes.Sleep.REM].Markers[FullTypes.Arousal.Spontaneous].Periods.CountPerHour, false);
            userDefList.Add(FullTypes.Arousal.Spontaneous);

            _plmCount.Text = ReportFormat.Count(total.Markers[FullTypes.Arousal.PLM].Periods.Count);
            _plmCountSup.Text = ReportFormat.Count(total[FullTypes.Position.Supine].Markers[FullTypes.Arousal.PLM].Periods.Count);
            _plmCountRem.Text = ReportFormat.Count(total[FullTypes.Sleep.REM].Markers[FullTypes.Arousal.PLM].Periods.Count);
            _plmIndex.Text = ReportFormat.Index(total.Markers[FullTypes.Arousal.PLM].Periods.CountPerHour, false);
            _plmIndexSup.Text = ReportFormat.Index(total[FullTypes.Position.Supine].Markers[FullTypes.Arousal.PLM].Periods.CountPerHour, false);
            _plmIndexRem.Text = ReportFormat.Index(total[FullTypes.Sleep.REM].Markers[FullTypes.Arousal.PLM].Periods.CountPerHour, false);
            userDefList.Add(FullTypes.Arousal.PLM);

            _bruxismCount.Text = ReportFormat.Count(total.Markers[FullTypes.Arousal.Bruxism].Periods.Count);
            _bruxismCountSup.Text = ReportFormat.Count(total[FullTypes.Position.Supine].Markers[FullTypes.Arousal.Bruxism].Periods.Count);
            _bruxismCountRem.Text = ReportFormat.Count(total[FullTypes.Sleep.REM].Markers[FullTypes.Arousal.Bruxism].Periods.Count);
            _bruxismIndex.Text = ReportFormat.Index(total.Markers[FullTypes.Arousal.Bruxism].Periods.CountPerHour, false);
            _bruxismIndexSup.Text = ReportFormat.Index(total[FullTypes.Position.Supine].Markers[FullTypes.Arousal.Bruxism].Periods.CountPerHour, false);
            _bruxismIndexRem.Text = ReportFormat.Index(total[FullTypes.Sleep.REM].Markers[FullTypes.Arousal.Bruxism].Periods.CountPerHour, false);
            userDefList.Add(FullTypes.Arousal.Bruxism);

            _ahCount.Text = ReportFormat.Count(total.Markers[FullTypes.Arousal.Respiratory].Periods.Count);
            _ahCountSup.Text = ReportFormat.Count(total[FullTypes.Position.Supine].Markers[FullTypes.Arousal.Respiratory].Periods.Count);
            _ahCountRem.Text = ReportFormat.Count(total[FullTypes.Sleep.REM].Markers[FullTypes.Arousal.Respiratory].Periods.Count);
            _ahIndex.Text = ReportFormat.Index(total.Markers[FullTypes.Arousal.Respiratory].Periods.CountPerHour, false);
            _ahIndexSup.Text = ReportFormat.Index(total[FullTypes.Position.Supine].Markers[FullTypes.Arousal.Respiratory].Periods.CountPerHour, false);
            _ahIndexRem.Text = ReportFormat.Index(total[FullTypes.Sleep.REM].Markers[FullTypes.Arousal.Respiratory].Periods.CountPerHour, false);
            userDefList.Add(FullTypes.Arousal.Respiratory);

            _desatCount.Text = ReportFormat.Count(total.Markers[FullTypes.Arousal.Desaturation].Periods.Count);
            _desatCountSup.Text = ReportFormat.Count(total[FullTypes.Position.Supine].Markers[FullTypes.Arousal.Desaturation].Periods.Count);
            _desatCountRem.Text = ReportFormat.Count(total[FullTypes.Sleep.REM].Markers[FullTypes.Arousal.Desaturation].Periods.Count);
            _desatIndex.Text = ReportFormat.Index(total.Markers[FullTypes.Arousal.Desaturation].Periods.CountPerHour, false);
            _desatIndexSup.Text = ReportFormat.Index(total[FullTypes.Position.Supine].Markers[FullTypes.Arousal.Desaturation].Periods.CountPerHour, false);
            _desatIndexRem.Text = ReportFormat.Index(total[FullTypes.Sleep.REM].Markers[FullTypes.Arousal.Desaturation].Periods.CountPerHour, false);
            userDefList.Add(FullTypes.Arousal.Desaturation);

            _snoreCount.Text = ReportFormat.Count(total.Markers[FullTypes.Arousal.Snore].Periods.Count);
            _snoreCountSup.Text = ReportFormat.Count(total[FullTypes.Position.Supine].Markers[FullTypes.Arousal.Snore].Periods.Count);
            _snoreCountRem.Text = ReportFormat.Count(total[FullTypes.Sleep.REM].Markers[FullTypes.Arousal.Snore].Periods.Count);
            _snoreIndex.Text = ReportFormat.Index(total.Markers[FullTypes.Arousal.Snore].Periods.CountPerHour, false);
            _snoreIndexSup.Text = ReportFormat.Index(total[FullTypes.Position.Supine].Markers[FullTypes.Arousal.Snore].Periods.CountPerHour, false);
            _snoreIndexRem.Text = ReportFormat.Index(total[FullTypes.Sleep.REM].Markers[FullTypes.Arousal.Snore].Periods.CountPerHour, false);
            userDefList.Add(FullTypes.Arousal.Snore);

            // RERA is looked up through Types.RERA rather than a FullTypes.Arousal entry. Its
            // layout row is headed "RERA:", not "... Arousal:".
            _reraCount.Text = ReportFormat.Count(total.Markers[Types.RERA].Periods.Count);
            _reraCountSup.Text = ReportFormat.Count(total[FullTypes.Position.Supine].Markers[Types.RERA].Periods.Count);
            _reraCountRem.Text = ReportFormat.Count(total[FullTypes.Sleep.REM].Markers[Types.RERA].Periods.Count);
            _reraIndex.Text = ReportFormat.Index(total.Markers[Types.RERA].Periods.CountPerHour, false);
            _reraIndexSup.Text = ReportFormat.Index(total[FullTypes.Position.Supine].Markers[Types.RERA].Periods.CountPerHour, false);
            _reraIndexRem.Text = ReportFormat.Index(total[FullTypes.Sleep.REM].Markers[Types.RERA].Periods.CountPerHour, false);
            // RERA is added to the exclusion list as well, so any marker that is both an arousal
            // and a RERA is left out of the Other row.
            userDefList.Add(Types.RERA);

            // Starts empty so the loop can take the first expression as it is and OR the rest onto
            // it. With the seven entries added above, the result is Spontaneous | PLM | Bruxism |
            // Respiratory | Desaturation | Snore | RERA.
            Expression userExpression = null;

            foreach (Expression expression in userDefList)
            {
                // The cast to object makes this a plain reference check, which bypasses any ==
                // operator Expression may define. Because the list always has entries here,
                // userExpression is non-null once the loop ends.
                if ((object)userExpression == null)
                    userExpression = expression;
                else
                    userExpression |= expression;
            }

            // Other row: arousal markers that match none of the collected expressions, counted
            // separately in each column group. For example, if the in-bed period holds 10 arousal
            // markers and 7 of them match one of the listed expressions, this cell shows 3. Its
            // index is computed the same way from CountPerHour.
            _userDefCount.Text = ReportFormat.Count(total.Markers[Types.Arousal & !userExpression].Periods.Count);
            _userDefCountSup.Text = ReportFormat.Count(total[FullTypes.Position.Supine].Markers[Types.Arousal & !userExpression].Periods.Count);
            _userDefCountRem.Text = ReportFormat.Count(total[FullTypes.Sleep.REM].Markers[Types.Arousal & !userExpression].Periods.Count);
            _userDefIndex.Text = ReportFormat.Index(total.Markers[Types.Arousal & !userExpression].Periods.CountPerHour, false);
            _userDefIndexSup.Text = ReportFormat.Index(total[FullTypes.Position.Supine].Markers[Types.Arousal & !userExpression].Periods.CountPerHour, false);
            _userDefIndexRem.Text = ReportFormat.Index(total[FullTypes.Sleep.REM].Markers[Types.Arousal & !userExpression].Periods.CountPerHour, false);
        }
    }
}
