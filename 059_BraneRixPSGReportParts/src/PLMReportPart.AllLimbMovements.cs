/*
 * Fills the limb-movement rows of a PLM report, each as a total and a supine-only value, from the
 * statistics held in StatsInPeriod. CalculateAllLMs builds every category by chaining filters on
 * in-bed or in-analysis data, selecting Default and Twitch limb-movement markers, and joining
 * their periods with _mergeInterval before counting them or taking a per-hour rate. StatsInPeriod
 * must be assigned before CalculateAllLMs runs. The rest of the part holds the report context and
 * releases designer components on disposal.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using BraneRix.UI.Forms;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts
{
    public partial class PLMReportPart : ActiveReport,IReportPart,IReportPeriodsProvider
    {
        /// <summary>
        /// Read directly by CalculateAllLMs with no null check, so it must be set first.
        /// </summary>
        public StatsInPeriod StatsInPeriod { get; set; }
        private void CalculateAllLMs()
        {
            // Not excluded by AH
            var notExcludedByAH = StatsInPeriod.InBed.AsReference()
                [!(Types.Hypopnea | Types.Apnea)];
            // Narrows the apnea/hypopnea-excluded set to supine position, reused for the supine
            // arousal row below.
            var notExcludedByAHInSupine = notExcludedByAH[FullTypes.Position.Supine];


            // PLM all and in supine
            var pl = notExcludedByAH.Markers[FullTypes.LimbMovement.Default|FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
            
            // The supine count filters by position first, then applies AsReference and the
            // apnea/hypopnea exclusion, instead of reusing notExcludedByAHInSupine.
            var plSupine = StatsInPeriod.InBed[FullTypes.Position.Supine]
                .AsReference()[!(Types.Hypopnea | Types.Apnea)]
                .Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);

            // Counts are of the periods left after Join with _mergeInterval, not of raw markers,
            // so markers joined into one period count once.
            _lmCountTotal.Text = ReportFormat.Count(pl.Content.Count);
            _lmCountSupine.Text = ReportFormat.Count(plSupine.Content.Count);

            // Index per hour
            _lmIndexTotal.Text = ReportFormat.Index(pl.CountPerHour, false);
            _lmIndexSupine.Text = ReportFormat.Index(plSupine.CountPerHour, false);

            // PLM in arousal
            var arousals = notExcludedByAH[Types.Arousal]
                .ExpandMarkerPeriodsBy(_arousalAssociationInterval)
                .Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
            // Arousal periods are widened by _arousalAssociationInterval, and limb movements
            // falling inside the widened windows are counted as arousal-associated.
            var arousalsInSupine = notExcludedByAHInSupine[Types.Arousal]
                .ExpandMarkerPeriodsBy(_arousalAssociationInterval)
                .Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);

            _lmWithArousalTotal.Text = ReportFormat.Count(arousals.Content.Count);
            _lmWithArousalSupine.Text = ReportFormat.Count(arousalsInSupine.Content.Count);

            // PLM during wake
            var duringWake = StatsInPeriod.InAnalysis[StatsInPeriod.InBed.Periods.Content.Inverted(StatsInPeriod.Period)];
            // Wake is taken as the parts of StatsInPeriod.Period not covered by in-bed periods,
            // applied to InAnalysis because InBed would not contain that time.
            var duringWakeInSupine = StatsInPeriod.InAnalysis[StatsInPeriod.InBed.Periods.Content.Inverted(StatsInPeriod.Period)]
                [FullTypes.Position.Supine];

            var duringWakeLMPeriods = duringWake.Markers[FullTypes.LimbMovement.Default|FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
            var duringWakeLMPeriodsSupine = duringWakeInSupine.Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);

            _lmDuringWakeTotal.Text = ReportFormat.Count(duringWakeLMPeriods.Count);
            _lmDuringWakeSupine.Text = ReportFormat.Count(duringWakeLMPeriodsSupine.Count);

            // PLM excluded by AH
            var excludedByAH = StatsInPeriod.InBed[Types.Apnea|Types.Hypopnea]
                .ExpandMarkerPeriodsBy(_arousalAssociationInterval)
                .Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
            // Unlike the other rows, this starts from the apnea and hypopnea events themselves,
            // widened by the same _arousalAssociationInterval used for arousals.
            var excludedByAHInSupine = StatsInPeriod.InBed[FullTypes.Position.Supine][Types.Apnea | Types.Hypopnea]
                .ExpandMarkerPeriodsBy(_arousalAssociationInterval)
                .Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);

            _lmExcludedByAHTotal.Text = ReportFormat.Count(excludedByAH.Content.Count);
            _lmExcludedByAHSupine.Text = ReportFormat.Count(excludedByAHInSupine.Content.Count);
        }

        /// <summary>
        /// Stores and returns the report context in _context without any checks.
        /// </summary>
        public BraneRix.ComponentModel.IReportContext Context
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

        private void PLMReportPart_ReportStart(object sender, EventArgs e)
        {
            
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, and base.Dispose runs in
            // every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
