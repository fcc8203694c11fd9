/*
 * Fills a limb-movement report section with counts, hourly indexes and durations of limb
 * movements, drawn from statistics filtered by in-bed time, event type, body position and wake
 * periods. Each time the detail band is formatted with a loaded workspace, CalculateAllLMs,
 * CalculatePLMs and CalculateDetails run in that order, and each writes its own text boxes.
 * CalculatePLMs fills total/supine pairs of counts and indexes. CalculateDetails builds several
 * marker period sets and sends each to ProcessMarkers or ProcessPulseStats, which fill a row of
 * five boxes. All of them share the two interval fields below and the statistics from
 * StatsInPeriod.
 */
using System;
using System.Linq;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using BraneRix.ParameterLibrary;
using BraneRix.ParameterLibrary.Periods;

namespace BraneRix.PSGReportParts
{
	public partial class PLMReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
	{
		/// <summary>
		/// Supplies the workspace whose pulse signal ProcessPulseStats reads.
		/// </summary>
		private IReportContext _context; 
		/// <summary>
		/// Passed to every Periods.Join call on limb-movement markers, so all rows in this part use
		/// the same joining tolerance; changing it changes every count and duration at once.
		/// </summary>
		private TimeSpan _mergeInterval = TimeSpan.FromSeconds(0.25);
		/// <summary>
		/// Used with ExpandMarkerPeriodsBy for arousal selections and also for the apnea/hypopnea
		/// exclusion rows, so both widen their event periods by the same 0.5 s.
		/// </summary>
		private TimeSpan _arousalAssociationInterval = TimeSpan.FromSeconds(0.5);

		/// <summary>
		/// InitializeComponent must run first because it creates the labels that the following
		/// lines fill with localized unit and heading text.
		/// </summary>
		public PLMReportPart()
		{
			InitializeComponent();

			_minuteLabel1.Text = Strings.Unit_Minute;
			_minuteLabel2.Text = Strings.Unit_Minute;
			_minuteLabel3.Text = Strings.Unit_Minute;
			_secondLabel1.Text = Strings.Unit_Second;
			_secondLabel2.Text = Strings.Unit_Second;
			_secondLabel3.Text = Strings.Unit_Second;
			_secondLabel4.Text = Strings.Unit_Second;
			_secondLabel5.Text = Strings.Unit_Second;
			_secondLabel6.Text = Strings.Unit_Second;
			_secondLabel7.Text = Strings.Unit_Second;
			_secondLabel8.Text = Strings.Unit_Second;
			_secondLabel9.Text = Strings.Unit_Second;
			_secondLabel10.Text = Strings.Unit_Second;
			_secondLabel11.Text = Strings.Unit_Second;
			_secondLabel12.Text = Strings.Unit_Second;
			_secondLabel13.Text = Strings.Unit_Second;
			_secondLabel14.Text = Strings.Unit_Second;
			_secondLabel15.Text = Strings.Unit_Second;
			_secondLabel16.Text = Strings.Unit_Second;
			_secondLabel17.Text = Strings.Unit_Second;
			_secondLabel18.Text = Strings.Unit_Second;
			_secondLabel19.Text = Strings.Unit_Second;
			_secondLabel20.Text = Strings.Unit_Second;
			_secondLabel21.Text = Strings.Unit_Second;
			_totalLabel1.Text = Strings.Report_Total;
			_totalLabel2.Text = Strings.Report_Total;
			_countLabel.Text = Strings.Report_Count;
			_indexLabel.Text = Strings.Report_Index;
			_averageDurationLabel.Text = Strings.Report_AverageDuration;
			_minimumDurationLabel.Text = Strings.Report_MinimumDuration;
			_maximumDurationLabel.Text = Strings.Report_MaximumDuration;
			_headingLabel1.Text = Strings.Report_PLM_LMSumamry;
			_headingLabel2.Text = Strings.Report_PLM_PLMSummary;
			_headingLabel3.Text = Strings.Report_PLM_PLMDetails;
			_lmCountLabel1.Text = Strings.Report_PLM_LMCount;
			_lmCountLabel2.Text = Strings.Report_PLM_LMCount;
			_lmIndexLabel1.Text = Strings.Report_PLM_LMIndex;
			_lmIndexLabel2.Text = Strings.Report_PLM_LMIndex;
			_lmWithArousalLabel1.Text = Strings.Report_PLM_LMwithArousal;
			_lmWithArousalLabel2.Text = Strings.Report_PLM_LMwithArousal;
			_lmDuringWakeLabel1.Text = Strings.Report_PLM_LMduringWake;
			_lmDuringWakeLabel2.Text = Strings.Report_PLM_LMduringWake;
			_excludedBySDBLabel1.Text = Strings.Report_PLM_ExcludedByAH;
			_excludedBySDBLabel2.Text = Strings.Report_PLM_ExcludedByAH;
			_limbMovementsLabel.Text = Strings.Report_PLM_LimbMovements;
			_lmDuringPLMLabel.Text = Strings.Report_PLM_LMduringPLM2;
			_plmsWithArousalLAbel.Text = Strings.Report_PLM_PLMsWithArousal;
			_plmsExcludedByAHLabel.Text = Strings.Report_PLM_PLMsExcludedByAH;
			_plmsDuringWakeLabel.Text = Strings.Report_PLM_PLMsduringWake;
			_plmSequencesLabel.Text = Strings.Report_PLM_PLMSequence;
			_plmsWithPulse5Label.Text = Strings.Report_PLM_PLMsPulse5;
			_plmsWithPulse10Label.Text = Strings.Report_PLM_PLMsPulse10;
			
			// Runs after the label texts are set, over the controls of the detail section.
			Utils.UpdateTranslations(this.detail.Controls);
		}

		#region IReportPart Members

		/// <summary>
		/// Part of IReportPart; this part reports false.
		/// </summary>
		public bool KeepWithNext
		{
			get { return false; }
		}

		#endregion

		/// <summary>
		/// When the workspace is missing or not yet loaded, no calculation runs and the text boxes
		/// keep the text they already had.
		/// </summary>
		private void detail_Format(object sender, System.EventArgs e)
		{
			if (Context.Workspace != null && Context.Workspace.IsLoaded)
			{
				CalculateAllLMs();
				CalculatePLMs();
				CalculateDetails();
			}
		}


		/// <summary>
		/// Each block selects a set of limb-movement periods and hands it, with its five text
		/// boxes, to ProcessMarkers; the last two rows come from ProcessPulseStats.
		/// </summary>
		private void CalculateDetails()
		{
			var inBed = StatsInPeriod.InBed;
			// Drops apnea and hypopnea periods from the in-bed statistics, so the rows built on
			// analysisStats leave out movements in those events.
			var analysisStats = inBed[!(Types.Hypopnea | Types.Apnea)];
			var analysisStatsLMs = analysisStats[FullTypes.LimbMovements.Periodic];

			// Takes default and twitch limb-movement markers, not only those inside periodic
			// sequences, so this row counts every movement outside apnea/hypopnea.
			var lmCountStats = analysisStats.Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
			ProcessMarkers(lmCountStats, inBed, new[] { _lmCount, _lmIndex, _lmAverageDuration, _lmMinimumDuration, _lmMaximumDuration }, false);

			var lmDuringPlm = analysisStatsLMs.Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
			ProcessMarkers(lmDuringPlm, inBed, new[] { _plmCount, _plmIndex, _plmAverageDuration, _plmMinimumDuration, _plmMaximumDuration }, false);

			// Here the arousal window is widened by the 0.5 s _arousalAssociationInterval, as for
			// the arousal counts in CalculatePLMs.
			var plmWithArousal = analysisStatsLMs[Types.Arousal].ExpandMarkerPeriodsBy(_arousalAssociationInterval).Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
			ProcessMarkers(plmWithArousal, inBed, new[] { _plmWithArousalCount, _plmWithArousalIndex, _plmWithArousalAveDuration, _plmWithArousalMinDuration, _plmWithArousalMaxDuration }, false);

			// Wake is taken as the complement of in-bed sleep periods within StatsInPeriod.Period,
			// applied to periodic sequences in the analysis statistics.
			var PLMsDuringWakeStats = StatsInPeriod.InAnalysis[FullTypes.LimbMovements.Periodic][inBed[NamedPeriods.Sleep].Periods.Content.Inverted(StatsInPeriod.Period)];
			var PLMsDuringWakeMarkers = PLMsDuringWakeStats.Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
			// A null statistics argument makes ProcessMarkers write Undefined for the index, so
			// this row shows only a count and durations.
			ProcessMarkers(PLMsDuringWakeMarkers, null, new[] { _plmDuringWakeCount, _plmDuringWakeIndex, _plmDuringWakeAveDuration, _plmDuringWakeMinDuration, _plmDuringWakeMaxDuration }, false);

			// Starts from all in-bed periodic sequences, without the apnea/hypopnea exclusion,
			// then keeps those overlapping apnea or hypopnea periods widened by 0.5 s.
			var plmsExcludedByAH = inBed[FullTypes.LimbMovements.Periodic][Types.Apnea | Types.Hypopnea].ExpandMarkerPeriodsBy(_arousalAssociationInterval).Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
			ProcessMarkers(plmsExcludedByAH, inBed, new[] { _plmExcludedByAHCount, _plmExcludedByAHIndex, _plmExcludedByAHAveDuration, _plmExcludedByAHMinDuration, _plmExcludedByAHMaxDuration }, false);

			var plmSequences = inBed.Markers[FullTypes.LimbMovements.Periodic].Periods;
			// Sequence periods are used as they are, without joining, and the true flag formats
			// their durations in minutes rather than seconds.
			ProcessMarkers(plmSequences, inBed, new[] { _plmSequenceCount, _plmSequenceIndex, _plmSequenceAverageDuration, _plmSequenceMinimumDuration, _plmSequenceMaximumDuration }, true);

			ProcessPulseStats(5, new[] { _plmWithPulse5Count, _plmWithPulse5Index, _plmWithPulse5AveDuration, _plmWithPulse5MinDuration, _plmWithPulse5MaxDuration });
			ProcessPulseStats(10, new[] { _plmWithPulse10Count, _plmWithPulse10Index, _plmWithPulse10AveDuration, _plmWithPulse10MinDuration, _plmWithPulse10MaxDuration });

		}

		/// <summary>
		/// Calculates Pulse Based statistics
		/// </summary>
		/// <param name="threshold">Threhsold to use to calculate the count/index/duration etc. in an analysis period </param>
		/// <param name="fields">fields to populate with index, count and durations</param>
		private void ProcessPulseStats(int threshold, TextBox[] fields)
		{
			// Returns without writing anything if the row does not have exactly five boxes.
			if (fields.Length != 5)
				return;

			var pulseSignal = _context.Workspace.GetPulseSignal();
			// Extends each movement's window 15 s past its end when looking for a pulse response.
			var extraMargin = TimeSpan.FromSeconds(15);
			if (pulseSignal != null)
			{
				var stats = StatsInPeriod.InBed[!(Types.Hypopnea | Types.Apnea)][FullTypes.LimbMovements.Periodic];
				var lmMarkers = stats.Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
				var analysisStats = stats.Signal(pulseSignal);
				var selectedPeriods = new Periods();
				foreach (var itm in lmMarkers.Content)
				{
					// Keeps only pulse samples above 20 and up to 200 inside that window; a sample
					// of exactly 20 is dropped, one of exactly 200 is kept.
					var pulse = analysisStats[new Period(itm.From, itm.To + extraMargin)][x => x > 20 & x <= 200];
					var amplitude = pulse.Epochs.Max(x => x.PeakToPeak);
					// The largest peak-to-peak value must be strictly above the threshold, so with
					// threshold 5 an amplitude of 5.0 is not selected but 5.5 is; NaN amplitudes
					// are skipped.
					if (!double.IsNaN(amplitude) && amplitude > threshold)
						selectedPeriods.Add(itm);
				}

				// The selected movements become their own statistics, and the index is taken
				// against the in-bed periods.
				ProcessMarkers(new PeriodStatistics(selectedPeriods, selectedPeriods), StatsInPeriod.InBed, fields, false);
			}
			else
			{
				// With no pulse signal, all five boxes show Undefined.
				foreach (var itm in fields)
					itm.Text = ReportFormat.Undefined;
			}

		}

		/// <summary>
		/// Expects boxes in the order count, index, average, shortest and longest duration.
		/// </summary>
		private void ProcessMarkers(PeriodStatistics markers, IStatistics analysisStats, TextBox[] fields, bool minutes = false)
		{
			if (fields.Length != 5)
				return;

			int count = markers.Count;
			fields[0].Text = ReportFormat.Count(count);
			// The index is computed from the count and the periods of analysisStats.
			if (analysisStats != null)
				fields[1].Text = ReportFormat.IndexFrom(count, analysisStats.Periods);
			else
				fields[1].Text = ReportFormat.Undefined;
			// With zero markers the three duration boxes show Undefined instead of formatted
			// durations.
			if (count > 0)
			{
				fields[2].Text = minutes ? ReportFormat.DurationMinutes(markers.AverageDuration) : ReportFormat.DurationSeconds(markers.AverageDuration);
				fields[3].Text = minutes ? ReportFormat.DurationMinutes(markers.ShortestDuration) : ReportFormat.DurationSeconds(markers.ShortestDuration);
				fields[4].Text = minutes ? ReportFormat.DurationMinutes(markers.LongestDuration) : ReportFormat.DurationSeconds(markers.LongestDuration);
			}
			else
			{
				fields[2].Text = ReportFormat.Undefined;
				fields[3].Text = ReportFormat.Undefined;
				fields[4].Text = ReportFormat.Undefined;
			}
		}

		private void CalculatePLMs()
		{
			// Total values use these statistics, and supine values use their supine subset.
			var analysisStats = StatsInPeriod.InBed.AsReference()[!(Types.Hypopnea | Types.Apnea)];
			var supineStats = analysisStats[FullTypes.Position.Supine];

			var allLms = analysisStats[FullTypes.LimbMovements.Periodic].Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
			var supineLms = supineStats.AsReference()[FullTypes.LimbMovements.Periodic].Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
			_plmCountTotal.Text = ReportFormat.Count(allLms.Content.Count);
			_plmCountSupine.Text = ReportFormat.Count(supineLms.Content.Count);

			// Indexes come from CountPerHour of the joined marker sets themselves.
			_plmIndexTotal.Text = ReportFormat.Index(allLms.CountPerHour, false);
			_plmIndexSupine.Text = ReportFormat.Index(supineLms.CountPerHour, false);

			var arousals = analysisStats[Types.Arousal].ExpandMarkerPeriodsBy(_arousalAssociationInterval).Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
			var arousalsInSupine = supineStats[Types.Arousal].ExpandMarkerPeriodsBy(_arousalAssociationInterval).Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
			_plmWithArousalTotal.Text = ReportFormat.Count(arousals.Content.Count);
			_plmWithArousalSupine.Text = ReportFormat.Count(arousalsInSupine.Content.Count);

			// Here wake is the complement of all in-bed periods within StatsInPeriod.Period, not
			// of in-bed sleep periods as in CalculateDetails.
			var lmDuringWakeStats = StatsInPeriod.InAnalysis[FullTypes.LimbMovements.Periodic][StatsInPeriod.InBed.Periods.Content.Inverted(StatsInPeriod.Period)];
			var lmDuringWakeStatsSupine = StatsInPeriod.InAnalysis[FullTypes.LimbMovements.Periodic][StatsInPeriod.InBed.Periods.Content.Inverted(StatsInPeriod.Period)][FullTypes.Position.Supine];

			var allLmsDuringWake = lmDuringWakeStats.Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
			var supineLmsDuringWake = lmDuringWakeStatsSupine.Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
			_plmDuringWakeTotal.Text = ReportFormat.Count(allLmsDuringWake.Content.Count);
			_plmDuringWakeSupine.Text = ReportFormat.Count(supineLmsDuringWake.Content.Count);

			// As in CalculateDetails, these start from in-bed periodic sequences without the
			// apnea/hypopnea exclusion, and the supine variant filters by position before
			// selecting apnea and hypopnea periods.
			var excludedByAH = StatsInPeriod.InBed[FullTypes.LimbMovements.Periodic][Types.Apnea | Types.Hypopnea].ExpandMarkerPeriodsBy(_arousalAssociationInterval).Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
			var excludedByAHSupine = StatsInPeriod.InBed[FullTypes.LimbMovements.Periodic][FullTypes.Position.Supine][Types.Apnea | Types.Hypopnea].ExpandMarkerPeriodsBy(_arousalAssociationInterval).Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.Join(_mergeInterval);
			_plmExcludedByAHTotal.Text = ReportFormat.Count(excludedByAH.Content.Count);
			_plmExcludedByAHSupine.Text = ReportFormat.Count(excludedByAHSupine.Content.Count);
		}

	}
}
