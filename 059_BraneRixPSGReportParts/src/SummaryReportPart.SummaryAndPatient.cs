/*
 * Fills the patient and summary fields of a summary report part from a report context and
 * per-period statistics. PopulatePatientInformation reads the subject and recording details from
 * the workspace reached through Context and writes them into labels. PopulateSummaryInformation
 * reads the in-bed statistics from StatsInPeriod and writes, for each event group, its count,
 * time, average and longest duration, per-hour index, artifact share and artifact-excluded index.
 * Both methods dereference the context or statistics directly, so Context and StatsInPeriod must
 * be assigned before they are called. Pulse and heart rows are filled only when _pulseMarkers or
 * _heartMarkers is non-null.
 */
using System;
using System.ComponentModel;

using DataDynamics.ActiveReports;

using Lorvitor.ComponentModel;

using Lorvitor.ApplicationModel;

using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;

namespace BraneRix.PSGReportParts
{
	public partial class SummaryReportPart : DataDynamics.ActiveReports.ActiveReport, IReportPart, IReportPeriodsProvider
	{
		#region Report data

		/// <summary>
		/// Statistics supplied from outside this file; only its InBed part is read, so it must be
		/// set before PopulateSummaryInformation runs.
		/// </summary>
		public Statistics.StatsInPeriod StatsInPeriod { get; set; }

		/// <summary>
		/// Backed by _context, which both populate methods and the airflow and saturation signal
		/// lookups read.
		/// </summary>
		public IReportContext Context
		{
			get { return _context; }
			set { _context = value; }
		}

		private void PopulatePatientInformation()
		{
			IRecordingInfo recording = _context.Workspace.Recording.Info;

			_lastNameLabel.Text = recording.SubjectInfo.LastName;
			_firstNameLabel.Text = recording.SubjectInfo.FirstName;
			// A missing date of birth shows ReportFormat.Empty instead of reaching Value.
			_dobLabel.Text = recording.SubjectInfo.DateOfBirth == null ? ReportFormat.Empty : recording.SubjectInfo.DateOfBirth.Value.ToShortDateString();

			// The unit system comes from the "UnitSystem" application setting, with 0 passed as
			// the fallback and 0 also used when Settings is null; the integer is cast straight to
			// the enum.
			SystemUnits.UnitSystem unitSystem = (SystemUnits.UnitSystem)(_context.Workspace.Application.Settings != null ? _context.Workspace.Application.Settings.GetIntValue("UnitSystem", 0) : 0);
			SystemUnits units = new SystemUnits(unitSystem);
			// Height and weight are written only when positive, so zero or negative values leave
			// these labels as designed; the unit name is uppercased.
			if (recording.SubjectInfo.Height > 0d)
				_heightLabel.Text = ReportFormat.Value0(units.ToLength(recording.SubjectInfo.Height)) + " " + units.LengthUnit.ToUpper();
			if (recording.SubjectInfo.Weight > 0d)
				_weightLabel.Text = ReportFormat.Value0(units.ToWeight(recording.SubjectInfo.Weight)) + " " + units.WeightUnit.ToUpper();

			// The null check is on the recording start, while the age is computed at today's date;
			// the label stays empty unless both the start and GetAgeAt return a value.
			DateTime? subjectDateOfBirth = recording.RecordingStart;
			_ageLabel.Text = ReportFormat.Empty;
			if (subjectDateOfBirth != null)
				if (recording.SubjectInfo.GetAgeAt(DateTime.Today) != null)
					_ageLabel.Text = recording.SubjectInfo.GetAgeAt(DateTime.Today).Value.ToString();
			_bmiLabel.Text = ReportFormat.Value(recording.SubjectInfo.BMI);

			_idNumberLabel.Text = recording.SubjectInfo.ID;

			// Example: start 22:15, stop 06:45 and duration 8.5 hours give "<date> 22:15-06:45(8.5
			// HR)", with F1 keeping one decimal.
			_caseRecordedOnLabel.Text = string.Format("{0} {1}-{2}({3:F1} HR)", _context.Workspace.Recording.StartTime.ToShortDateString(),
				_context.Workspace.Recording.StartTime.ToString("HH:mm"), _context.Workspace.Recording.StopTime.ToString("HH:mm"), _context.Workspace.Recording.Duration.TotalHours);
		}

		private void PopulateSummaryInformation()
		{
			// The combined Apnea | Hypopnea key gives the main row, and the separate Apnea and
			// Hypopnea values go into the "(A/H)" row in that order.
			IStatistics inBed = StatsInPeriod.InBed;
			_totalEventsAandH.Text = ReportFormat.Count(inBed.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
			_totalEventsAorH.Text = string.Format("({0}/{1})", ReportFormat.Count(inBed.Markers[Types.Apnea].Periods.Count), ReportFormat.Count(inBed.Markers[Types.Hypopnea].Periods.Count));
			_totalEventsDesat.Text = ReportFormat.Count(inBed.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
			_totalEventsSnores.Text = ReportFormat.Count(inBed.Markers[FullTypes.Snore.Train].Periods.Count);
			_totalEventsAwakenings.Text = ReportFormat.Count(inBed.Markers[FullTypes.Activity.Movement].Periods.Count);
			// Pulse and heart cells are skipped entirely when their marker key is null, leaving
			// the designed text.
			if (_pulseMarkers != null)
			    _totalEventsPulse.Text = ReportFormat.Count(inBed.Markers[_pulseMarkers].Periods.Count);
			if (_heartMarkers != null)
			    _totalEventsHeart.Text = ReportFormat.Count(inBed.Markers[_heartMarkers].Periods.Count);

			_timeInEventsAandH.Text = ReportFormat.DurationMinutes(inBed.Markers[Types.Apnea | Types.Hypopnea].Periods.TotalDuration);
			_timeInEventsAorH.Text = string.Format("({0}/{1})", ReportFormat.DurationMinutes(inBed.Markers[Types.Apnea].Periods.TotalDuration), ReportFormat.DurationMinutes(inBed.Markers[Types.Hypopnea].Periods.TotalDuration));
			_timeInEventsDesats.Text = ReportFormat.DurationMinutes(inBed.Markers[FullTypes.OxygenSaturation.Drop].Periods.TotalDuration);
			// Snore time is shown as a percentage of duration taken from AsReference(), not in
			// minutes like the other rows.
			_timeInEventsSnores.Text = ReportFormat.Percentage(inBed.AsReference()[FullTypes.Snore.Train].Periods.DurationPercentage, true);
			if (_pulseMarkers != null)
			    _timeInEventsPulse.Text = ReportFormat.DurationMinutes(inBed.Markers[_pulseMarkers].Periods.TotalDuration);
			if (_heartMarkers != null)
			    _timeInEventsHeart.Text = ReportFormat.DurationMinutes(inBed.Markers[_heartMarkers].Periods.TotalDuration);

			_averageEventDurationAandH.Text = ReportFormat.DurationSeconds(inBed.Markers[Types.Apnea | Types.Hypopnea].Periods.AverageDuration);
			_averageEventDurationAorH.Text = string.Format("({0}/{1})", ReportFormat.DurationSeconds(inBed.Markers[Types.Apnea].Periods.AverageDuration), ReportFormat.DurationSeconds(inBed.Markers[Types.Hypopnea].Periods.AverageDuration));
			_averageEventDurationDesat.Text = ReportFormat.DurationSeconds(inBed.Markers[FullTypes.OxygenSaturation.Drop].Periods.AverageDuration);
			if (_pulseMarkers != null)
			    _averageEventDurationPulse.Text = ReportFormat.DurationSeconds(inBed.Markers[_pulseMarkers].Periods.AverageDuration);
			if (_heartMarkers != null)
			    _averageEventDurationHeart.Text = ReportFormat.DurationSeconds(inBed.Markers[_heartMarkers].Periods.AverageDuration);
		
			// Indices are event counts per hour, formatted by Index0.
			_indexAandH.Text = ReportFormat.Index0(inBed.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour);
			_indexAorH.Text = string.Format("({0}/{1})", ReportFormat.Index0(inBed.Markers[Types.Apnea].Periods.CountPerHour), ReportFormat.Index0(inBed.Markers[Types.Hypopnea].Periods.CountPerHour));
			_indexDesats.Text = ReportFormat.Index0(inBed.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour);
			_indexSnores.Text = ReportFormat.Index0(inBed.Markers[FullTypes.Snore.Train].Periods.CountPerHour);
			_indexAwakenings.Text = ReportFormat.Index0(inBed.Markers[FullTypes.Activity.Movement].Periods.CountPerHour);
			if (_pulseMarkers != null)
			    _indexPulse.Text = ReportFormat.Index0(inBed.Markers[_pulseMarkers].Periods.CountPerHour);
			if (_heartMarkers != null)
			    _indexHeart.Text = ReportFormat.Index0(inBed.Markers[_heartMarkers].Periods.CountPerHour);

			// Artifact shares are filled only when the workspace has the matching signal;
			// combining the artifact type with the signal's own type selects artifact marked on
			// that signal alone.
			ISignal airflow = SignalUtility.GetAirflowSignal(_context.Workspace);
			if (airflow != null)
				_artifactualAandH.Text = ReportFormat.PercentageCell0(inBed.AsReference()[FullTypes.Signal.Artifact & airflow.Info.Type].Periods.DurationPercentage);
			ISignal saturation = SignalUtility.GetSaturationSignal(_context.Workspace);
			if (saturation != null)
				_artifactualDesats.Text = ReportFormat.PercentageCell0(inBed.AsReference()[FullTypes.Signal.Artifact & saturation.Info.Type].Periods.DurationPercentage);

			// Negating the artifact type gives statistics with artifact time excluded, and the
			// adjusted indices below are per-hour counts over that reduced time.
			IStatistics exArtifact = inBed[!FullTypes.Signal.Artifact];
			_adjustedIndexAandH.Text = ReportFormat.Index0(exArtifact.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour);
			_adjustedIndexAorH.Text = string.Format("({0}/{1})", ReportFormat.Index0(exArtifact.Markers[Types.Apnea].Periods.CountPerHour), ReportFormat.Index0(exArtifact.Markers[Types.Hypopnea].Periods.CountPerHour));
			_adjustedIndexDesats.Text = ReportFormat.Index0(exArtifact.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour);
			_adjustedIndexSnores.Text = ReportFormat.Index0(exArtifact.Markers[FullTypes.Snore.Train].Periods.CountPerHour);
			_adjustedIndexAwakenings.Text = ReportFormat.Index0(exArtifact.Markers[FullTypes.Activity.Movement].Periods.CountPerHour);
			if (_pulseMarkers != null)
			    _adjustedIndexPulse.Text = ReportFormat.Index0(exArtifact.Markers[_pulseMarkers].Periods.CountPerHour);
			if (_heartMarkers != null)
			    _adjustedIndexHeart.Text = ReportFormat.Index0(exArtifact.Markers[_heartMarkers].Periods.CountPerHour);

			_longestEventAandH.Text = ReportFormat.DurationSeconds(inBed.Markers[Types.Apnea | Types.Hypopnea].Periods.LongestDuration);
			_longestEventAorH.Text = string.Format("({0}/{1})", ReportFormat.DurationSeconds(inBed.Markers[Types.Apnea].Periods.LongestDuration), ReportFormat.DurationSeconds(inBed.Markers[Types.Hypopnea].Periods.LongestDuration));
			_longestEventDesats.Text = ReportFormat.DurationSeconds(inBed.Markers[FullTypes.OxygenSaturation.Drop].Periods.LongestDuration);
			// Unlike the other longest-event rows, pulse and heart read their longest duration
			// from the artifact-excluded statistics.
			if (_pulseMarkers != null)
			    _longestEventPulse.Text = ReportFormat.DurationSeconds(exArtifact.Markers[_pulseMarkers].Periods.LongestDuration);
			if (_heartMarkers != null)
			    _longestEventHeart.Text = ReportFormat.DurationSeconds(exArtifact.Markers[_heartMarkers].Periods.LongestDuration);
		}

		#endregion

		#region Active Reports 6 Designer generated code

		protected override void Dispose(bool disposing)
		{
			// The components container is released only on an explicit dispose, while the base
			// class is called on both paths.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
