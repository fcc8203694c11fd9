/*
 * Fills the text boxes of a breathing-result report part with event counts and hourly indices,
 * taken from the statistics of the in-bed period. One formatting handler reads the in-bed
 * statistics and computes each figure on its own by chaining three lookups: an optional narrowing
 * by body position or sleep stage, a selection of marker types, and finally the count or
 * count-per-hour of the matching periods. The handler then formats each figure with ReportFormat
 * and writes it into a field; no value is cached or shared between figures. When the workspace
 * knows a saturation signal, it also fills the mean and minimum saturation and sorts desaturation
 * epochs into five bands by their lowest saturation.
 */
using System;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Extensions;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;
using CommonStrings = BraneRix.CommonStrings.Strings;

namespace BraneRix.PSGReportParts.AASM
{
    /// <summary>
    /// Report Part: Full (AASM) Breathing Result
    /// </summary>
    public partial class AasmRespiratoryEvents : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        /// <summary>
        /// Handler for the report's Format event. It assigns the Text of every figure field in one
        /// pass, row by row: combined apnea-hypopnea, apnea, obstructive, mixed and central apnea,
        /// hypopnea, obstructive and central hypopnea, the obstructive and central groupings, RERA,
        /// the apnea-hypopnea-RERA total and desaturation drops. Each row has a count and an index,
        /// and each is given for the whole in-bed period, supine, non-supine, REM and NREM. Adding
        /// a row means adding a field and repeating the same five-column pattern.
        /// </summary>
        private void OnFormat(object sender, EventArgs e)
        {
            // Every figure below starts from this in-bed statistics object, so all counts and
            // indices refer to the same period. Later, the saturation bands read
            // StatsInPeriod.InBed again instead of using this variable.
            IStatistics stats = this.StatsInPeriod.InBed;

            // Types.Apnea and Types.Hypopnea are combined with a bitwise OR, so a single Markers
            // lookup selects both kinds of marker. The count is then the number of matching
            // periods, and the columns differ only in how the statistics are narrowed before
            // Markers is applied.
            _ahCount.Text = ReportFormat.Count(stats.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
            // Indexing the statistics by a position value narrows them to that position before
            // markers are selected. Supine and non-supine give the two position columns.
            _ahCountSup.Text = ReportFormat.Count(stats[FullTypes.Position.Supine].Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
            _ahCountNSup.Text = ReportFormat.Count(stats[FullTypes.Position.NonSupine].Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
            // The same indexer also takes sleep-stage values, so REM and NREM narrow the data the
            // same way the positions do.
            _ahCountRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.REM].Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
            _ahCountNRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.NREM].Markers[Types.Apnea | Types.Hypopnea].Periods.Count);

            // The index columns read CountPerHour from the same period selections that the count
            // lines above use, and format it with ReportFormat.Index. Every Index call in this
            // handler passes true as the second argument.
            _ahIndex.Text = ReportFormat.Index(stats.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour, true);
            _ahIndexSup.Text = ReportFormat.Index(stats[FullTypes.Position.Supine].Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour, true);
            _ahIndexNSup.Text = ReportFormat.Index(stats[FullTypes.Position.NonSupine].Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour, true);
            _ahIndexRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.REM].Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour, true);
            _ahIndexNRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.NREM].Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour, true);

            // Apnea alone uses the coarse Types.Apnea flag, while the subtype rows below use
            // FullTypes.Apnea values.
            _aCount.Text = ReportFormat.Count(stats.Markers[Types.Apnea].Periods.Count);
            _aCountSup.Text = ReportFormat.Count(stats[FullTypes.Position.Supine].Markers[Types.Apnea].Periods.Count);
            _aCountNSup.Text = ReportFormat.Count(stats[FullTypes.Position.NonSupine].Markers[Types.Apnea].Periods.Count);
            _aCountRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.REM].Markers[Types.Apnea].Periods.Count);
            _aCountNRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.NREM].Markers[Types.Apnea].Periods.Count);

            // Apnea index per hour, with the same five narrowings as the apnea counts.
            _aIndex.Text = ReportFormat.Index(stats.Markers[Types.Apnea].Periods.CountPerHour, true);
            _aIndexSup.Text = ReportFormat.Index(stats[FullTypes.Position.Supine].Markers[Types.Apnea].Periods.CountPerHour, true);
            _aIndexNSup.Text = ReportFormat.Index(stats[FullTypes.Position.NonSupine].Markers[Types.Apnea].Periods.CountPerHour, true);
            _aIndexRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.REM].Markers[Types.Apnea].Periods.CountPerHour, true);
            _aIndexNRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.NREM].Markers[Types.Apnea].Periods.CountPerHour, true);

            // Obstructive apnea is selected by the finer FullTypes.Apnea.Obstructive value instead
            // of the general apnea flag.
            _oaCount.Text = ReportFormat.Count(stats.Markers[FullTypes.Apnea.Obstructive].Periods.Count);
            _oaCountSup.Text = ReportFormat.Count(stats[FullTypes.Position.Supine].Markers[FullTypes.Apnea.Obstructive].Periods.Count);
            _oaCountNSup.Text = ReportFormat.Count(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Apnea.Obstructive].Periods.Count);
            _oaCountRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.REM].Markers[FullTypes.Apnea.Obstructive].Periods.Count);
            _oaCountNRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Apnea.Obstructive].Periods.Count);

            _oaIndex.Text = ReportFormat.Index(stats.Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour, true);
            _oaIndexSup.Text = ReportFormat.Index(stats[FullTypes.Position.Supine].Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour, true);
            _oaIndexNSup.Text = ReportFormat.Index(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour, true);
            _oaIndexRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.REM].Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour, true);
            _oaIndexNRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour, true);

            // Mixed apnea, selected the same way, feeds the mixed-apnea fields.
            _maCount.Text = ReportFormat.Count(stats.Markers[FullTypes.Apnea.Mixed].Periods.Count);
            _maCountSup.Text = ReportFormat.Count(stats[FullTypes.Position.Supine].Markers[FullTypes.Apnea.Mixed].Periods.Count);
            _maCountNSup.Text = ReportFormat.Count(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Apnea.Mixed].Periods.Count);
            _maCountRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.REM].Markers[FullTypes.Apnea.Mixed].Periods.Count);
            _maCountNRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Apnea.Mixed].Periods.Count);

            _maIndex.Text = ReportFormat.Index(stats.Markers[FullTypes.Apnea.Mixed].Periods.CountPerHour, true);
            _maIndexSup.Text = ReportFormat.Index(stats[FullTypes.Position.Supine].Markers[FullTypes.Apnea.Mixed].Periods.CountPerHour, true);
            _maIndexNSup.Text = ReportFormat.Index(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Apnea.Mixed].Periods.CountPerHour, true);
            _maIndexRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.REM].Markers[FullTypes.Apnea.Mixed].Periods.CountPerHour, true);
            _maIndexNRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Apnea.Mixed].Periods.CountPerHour, true);

            // Central apnea counts. This value is counted again in the central apnea-hypopnea
            // grouping further down.
            _caCount.Text = ReportFormat.Count(stats.Markers[FullTypes.Apnea.Central].Periods.Count);
            _caCountSup.Text = ReportFormat.Count(stats[FullTypes.Position.Supine].Markers[FullTypes.Apnea.Central].Periods.Count);
            _caCountNSup.Text = ReportFormat.Count(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Apnea.Central].Periods.Count);
            _caCountRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.REM].Markers[FullTypes.Apnea.Central].Periods.Count);
            _caCountNRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Apnea.Central].Periods.Count);

            _caIndex.Text = ReportFormat.Index(stats.Markers[FullTypes.Apnea.Central].Periods.CountPerHour, true);
            _caIndexSup.Text = ReportFormat.Index(stats[FullTypes.Position.Supine].Markers[FullTypes.Apnea.Central].Periods.CountPerHour, true);
            _caIndexNSup.Text = ReportFormat.Index(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Apnea.Central].Periods.CountPerHour, true);
            _caIndexRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.REM].Markers[FullTypes.Apnea.Central].Periods.CountPerHour, true);
            _caIndexNRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Apnea.Central].Periods.CountPerHour, true);

            // Hypopnea alone uses the coarse Types.Hypopnea flag, like the apnea row.
            _hCount.Text = ReportFormat.Count(stats.Markers[Types.Hypopnea].Periods.Count);
            _hCountSup.Text = ReportFormat.Count(stats[FullTypes.Position.Supine].Markers[Types.Hypopnea].Periods.Count);
            _hCountNSup.Text = ReportFormat.Count(stats[FullTypes.Position.NonSupine].Markers[Types.Hypopnea].Periods.Count);
            _hCountRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.REM].Markers[Types.Hypopnea].Periods.Count);
            _hCountNRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.NREM].Markers[Types.Hypopnea].Periods.Count);

            _hIndex.Text = ReportFormat.Index(stats.Markers[Types.Hypopnea].Periods.CountPerHour, true);
            _hIndexSup.Text = ReportFormat.Index(stats[FullTypes.Position.Supine].Markers[Types.Hypopnea].Periods.CountPerHour, true);
            _hIndexNSup.Text = ReportFormat.Index(stats[FullTypes.Position.NonSupine].Markers[Types.Hypopnea].Periods.CountPerHour, true);
            _hIndexRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.REM].Markers[Types.Hypopnea].Periods.CountPerHour, true);
            _hIndexNRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.NREM].Markers[Types.Hypopnea].Periods.CountPerHour, true);

            // Obstructive hypopnea uses FullTypes.Hypopnea.Obstructive and is counted again in the
            // obstructive grouping below.
            _ohCount.Text = ReportFormat.Count(stats.Markers[FullTypes.Hypopnea.Obstructive].Periods.Count);
            _ohCountSup.Text = ReportFormat.Count(stats[FullTypes.Position.Supine].Markers[FullTypes.Hypopnea.Obstructive].Periods.Count);
            _ohCountNSup.Text = ReportFormat.Count(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Hypopnea.Obstructive].Periods.Count);
            _ohCountRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.REM].Markers[FullTypes.Hypopnea.Obstructive].Periods.Count);
            _ohCountNRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Hypopnea.Obstructive].Periods.Count);

            _ohIndex.Text = ReportFormat.Index(stats.Markers[FullTypes.Hypopnea.Obstructive].Periods.CountPerHour, true);
            _ohIndexSup.Text = ReportFormat.Index(stats[FullTypes.Position.Supine].Markers[FullTypes.Hypopnea.Obstructive].Periods.CountPerHour, true);
            _ohIndexNSup.Text = ReportFormat.Index(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Hypopnea.Obstructive].Periods.CountPerHour, true);
            _ohIndexRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.REM].Markers[FullTypes.Hypopnea.Obstructive].Periods.CountPerHour, true);
            _ohIndexNRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Hypopnea.Obstructive].Periods.CountPerHour, true);

            // Central hypopnea counts. It is counted again, together with central apnea, in the
            // central grouping.
            _chCount.Text = ReportFormat.Count(stats.Markers[FullTypes.Hypopnea.Central].Periods.Count);
            _chCountSup.Text = ReportFormat.Count(stats[FullTypes.Position.Supine].Markers[FullTypes.Hypopnea.Central].Periods.Count);
            _chCountNSup.Text = ReportFormat.Count(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Hypopnea.Central].Periods.Count);
            _chCountRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.REM].Markers[FullTypes.Hypopnea.Central].Periods.Count);
            _chCountNRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Hypopnea.Central].Periods.Count);

            _chIndex.Text = ReportFormat.Index(stats.Markers[FullTypes.Hypopnea.Central].Periods.CountPerHour, true);
            _chIndexSup.Text = ReportFormat.Index(stats[FullTypes.Position.Supine].Markers[FullTypes.Hypopnea.Central].Periods.CountPerHour, true);
            _chIndexNSup.Text = ReportFormat.Index(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Hypopnea.Central].Periods.CountPerHour, true);
            _chIndexRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.REM].Markers[FullTypes.Hypopnea.Central].Periods.CountPerHour, true);
            _chIndexNRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Hypopnea.Central].Periods.CountPerHour, true);

            // The obstructive grouping ORs together obstructive apnea, mixed apnea and obstructive
            // hypopnea. Mixed apneas are therefore counted on the obstructive side, and no central
            // value is part of this set.
            _oahCount.Text = ReportFormat.Count(stats.Markers[FullTypes.Apnea.Obstructive | FullTypes.Apnea.Mixed | FullTypes.Hypopnea.Obstructive].Periods.Count);
            _oahCountSup.Text = ReportFormat.Count(stats[FullTypes.Position.Supine].Markers[FullTypes.Apnea.Obstructive | FullTypes.Apnea.Mixed | FullTypes.Hypopnea.Obstructive].Periods.Count);
            _oahCountNSup.Text = ReportFormat.Count(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Apnea.Obstructive | FullTypes.Apnea.Mixed | FullTypes.Hypopnea.Obstructive].Periods.Count);
            _oahCountRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.REM].Markers[FullTypes.Apnea.Obstructive | FullTypes.Apnea.Mixed | FullTypes.Hypopnea.Obstructive].Periods.Count);
            _oahCountNRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Apnea.Obstructive | FullTypes.Apnea.Mixed | FullTypes.Hypopnea.Obstructive].Periods.Count);

            _oahIndex.Text = ReportFormat.Index(stats.Markers[FullTypes.Apnea.Obstructive | FullTypes.Apnea.Mixed | FullTypes.Hypopnea.Obstructive].Periods.CountPerHour, true);
            _oahIndexSup.Text = ReportFormat.Index(stats[FullTypes.Position.Supine].Markers[FullTypes.Apnea.Obstructive | FullTypes.Apnea.Mixed | FullTypes.Hypopnea.Obstructive].Periods.CountPerHour, true);
            _oahIndexNSup.Text = ReportFormat.Index(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Apnea.Obstructive | FullTypes.Apnea.Mixed | FullTypes.Hypopnea.Obstructive].Periods.CountPerHour, true);
            _oahIndexRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.REM].Markers[FullTypes.Apnea.Obstructive | FullTypes.Apnea.Mixed | FullTypes.Hypopnea.Obstructive].Periods.CountPerHour, true);
            _oahIndexNRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Apnea.Obstructive | FullTypes.Apnea.Mixed | FullTypes.Hypopnea.Obstructive].Periods.CountPerHour, true);

            // The central grouping ORs central apnea with central hypopnea. Mixed apnea is not
            // part of it, so the mixed events are counted only in the obstructive grouping.
            _cahCount.Text = ReportFormat.Count(stats.Markers[FullTypes.Apnea.Central | FullTypes.Hypopnea.Central].Periods.Count);
            _cahCountSup.Text = ReportFormat.Count(stats[FullTypes.Position.Supine].Markers[FullTypes.Apnea.Central | FullTypes.Hypopnea.Central].Periods.Count);
            _cahCountNSup.Text = ReportFormat.Count(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Apnea.Central | FullTypes.Hypopnea.Central].Periods.Count);
            _cahCountRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.REM].Markers[FullTypes.Apnea.Central | FullTypes.Hypopnea.Central].Periods.Count);
            _cahCountNRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Apnea.Central | FullTypes.Hypopnea.Central].Periods.Count);

            _cahIndex.Text = ReportFormat.Index(stats.Markers[FullTypes.Apnea.Central | FullTypes.Hypopnea.Central].Periods.CountPerHour, true);
            _cahIndexSup.Text = ReportFormat.Index(stats[FullTypes.Position.Supine].Markers[FullTypes.Apnea.Central | FullTypes.Hypopnea.Central].Periods.CountPerHour, true);
            _cahIndexNSup.Text = ReportFormat.Index(stats[FullTypes.Position.NonSupine].Markers[FullTypes.Apnea.Central | FullTypes.Hypopnea.Central].Periods.CountPerHour, true);
            _cahIndexRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.REM].Markers[FullTypes.Apnea.Central | FullTypes.Hypopnea.Central].Periods.CountPerHour, true);
            _cahIndexNRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.NREM].Markers[FullTypes.Apnea.Central | FullTypes.Hypopnea.Central].Periods.CountPerHour, true);

            // RERA events use the coarse Types.RERA flag.
            _reraCount.Text = ReportFormat.Count(stats.Markers[Types.RERA].Periods.Count);
            _reraCountSup.Text = ReportFormat.Count(stats[FullTypes.Position.Supine].Markers[Types.RERA].Periods.Count);
            _reraCountNSup.Text = ReportFormat.Count(stats[FullTypes.Position.NonSupine].Markers[Types.RERA].Periods.Count);
            _reraCountRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.REM].Markers[Types.RERA].Periods.Count);
            _reraCountNRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.NREM].Markers[Types.RERA].Periods.Count);

            _reraIndex.Text = ReportFormat.Index(stats.Markers[Types.RERA].Periods.CountPerHour, true);
            _reraIndexSup.Text = ReportFormat.Index(stats[FullTypes.Position.Supine].Markers[Types.RERA].Periods.CountPerHour, true);
            _reraIndexNSup.Text = ReportFormat.Index(stats[FullTypes.Position.NonSupine].Markers[Types.RERA].Periods.CountPerHour, true);
            _reraIndexRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.REM].Markers[Types.RERA].Periods.CountPerHour, true);
            _reraIndexNRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.NREM].Markers[Types.RERA].Periods.CountPerHour, true);

            // This row adds RERA to the apnea-hypopnea set with a three-way OR and counts all
            // three types in one lookup.
            _rdCount.Text = ReportFormat.Count(stats.Markers[Types.Apnea | Types.Hypopnea | Types.RERA].Periods.Count);
            _rdCountSup.Text = ReportFormat.Count(stats[FullTypes.Position.Supine].Markers[Types.Apnea | Types.Hypopnea | Types.RERA].Periods.Count);
            _rdCountNSup.Text = ReportFormat.Count(stats[FullTypes.Position.NonSupine].Markers[Types.Apnea | Types.Hypopnea | Types.RERA].Periods.Count);
            _rdCountRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.REM].Markers[Types.Apnea | Types.Hypopnea | Types.RERA].Periods.Count);
            _rdCountNRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.NREM].Markers[Types.Apnea | Types.Hypopnea | Types.RERA].Periods.Count);

            // Index for the apnea, hypopnea and RERA set. Its value comes from CountPerHour on the
            // combined selection, not from adding up the other index rows.
            _rdIndex.Text = ReportFormat.Index(stats.Markers[Types.Apnea | Types.Hypopnea | Types.RERA].Periods.CountPerHour, true);
            _rdIndexSup.Text = ReportFormat.Index(stats[FullTypes.Position.Supine].Markers[Types.Apnea | Types.Hypopnea | Types.RERA].Periods.CountPerHour, true);
            _rdIndexNSup.Text = ReportFormat.Index(stats[FullTypes.Position.NonSupine].Markers[Types.Apnea | Types.Hypopnea | Types.RERA].Periods.CountPerHour, true);
            _rdIndexRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.REM].Markers[Types.Apnea | Types.Hypopnea | Types.RERA].Periods.CountPerHour, true);
            _rdIndexNRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.NREM].Markers[Types.Apnea | Types.Hypopnea | Types.RERA].Periods.CountPerHour, true);

            // Desaturation drops are counted as markers of type FullTypes.OxygenSaturation.Drop,
            // using the same five-column pattern as the breathing events.
            _odCount.Text = ReportFormat.Count(stats.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
            _odCountSup.Text = ReportFormat.Count(stats[FullTypes.Position.Supine].Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
            _odCountNSup.Text = ReportFormat.Count(stats[FullTypes.Position.NonSupine].Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
            _odCountRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.REM].Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
            _odCountNRem.Text = ReportFormat.Count(stats[FullTypes.Sleep.NREM].Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);

            _odIndex.Text = ReportFormat.Index(stats.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, true);
            _odIndexSup.Text = ReportFormat.Index(stats[FullTypes.Position.Supine].Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, true);
            _odIndexNSup.Text = ReportFormat.Index(stats[FullTypes.Position.NonSupine].Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, true);
            _odIndexRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.REM].Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, true);
            _odIndexNRem.Text = ReportFormat.Index(stats[FullTypes.Sleep.NREM].Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, true);

            // The saturation signal is looked up among the workspace's known signals. When it is
            // null, the whole block below is skipped and the saturation and band fields are not
            // assigned by this handler.
            ISignal spo2 = Context.Workspace.ListKnownSignals().Saturation;
            if (spo2 != null)
            {
                // Gets the saturation signal statistics over the in-bed period held in stats.
                var bedSpo2 = stats.Signal(spo2);
                // Indexing with !FullTypes.Signal.Artifact keeps only samples not marked as
                // artifact, so the mean ignores artifact stretches. The percent string is appended
                // to the formatted value.
                _meanOxygenSaturation.Text = ReportFormat.Value(bedSpo2[!FullTypes.Signal.Artifact].Average) + CommonStrings.Strings.Percent;
                // The minimum uses the same artifact exclusion as the mean, is read through .Value
                // and gets the same percent suffix.
                _minOxygenSaturation.Text = ReportFormat.Value(bedSpo2[!FullTypes.Signal.Artifact].Min.Value) + CommonStrings.Strings.Percent;

                // Selects the saturation signal within the in-bed drop markers, starting from
                // StatsInPeriod.InBed through AsReference. The band lookups below are applied to
                // this object.
                var spo2Drops = StatsInPeriod.InBed.AsReference()[FullTypes.OxygenSaturation.Drop].Signal(spo2);
                // Each band filters the drop epochs by their lowest saturation. The ranges are
                // half-open and do not overlap: 95 and above; below 95 but at least 90; below 90
                // but at least 85; below 85 but at least 80; and below 80. For example, a Min of
                // 95 falls in d95, 92 in d90, 89.5 in d85, exactly 80 in d80 and 79 in d80less.
                // Any ordinary numeric minimum lands in exactly one band.
                var d95 = spo2Drops.Epochs[(epoch) => epoch.Min >= 95];
                var d90 = spo2Drops.Epochs[(epoch) => epoch.Min < 95 && epoch.Min >= 90];
                var d85 = spo2Drops.Epochs[(epoch) => epoch.Min < 90 && epoch.Min >= 85];
                var d80 = spo2Drops.Epochs[(epoch) => epoch.Min < 85 && epoch.Min >= 80];
                var d80less = spo2Drops.Epochs[(epoch) => epoch.Min < 80];

                // Each band gives a count and a per-hour index, formatted like the event rows.
                // These fields have no position or sleep-stage columns, so only in-bed values are
                // shown.
                _d95Count.Text = ReportFormat.Count(d95.Periods.Count);
                _d95Index.Text = ReportFormat.Index(d95.Periods.CountPerHour, true);
                _d90Count.Text = ReportFormat.Count(d90.Periods.Count);
                _d90Index.Text = ReportFormat.Index(d90.Periods.CountPerHour, true);
                _d85Count.Text = ReportFormat.Count(d85.Periods.Count);
                _d85Index.Text = ReportFormat.Index(d85.Periods.CountPerHour, true);
                _d80Count.Text = ReportFormat.Count(d80.Periods.Count);
                _d80Index.Text = ReportFormat.Index(d80.Periods.CountPerHour, true);
                // The band below 80 is written to the dLt80 fields, completing the five bands.
                _dLt80Count.Text = ReportFormat.Count(d80less.Periods.Count);
                _dLt80Index.Text = ReportFormat.Index(d80less.Periods.CountPerHour, true);
            }
        }
    }
}
