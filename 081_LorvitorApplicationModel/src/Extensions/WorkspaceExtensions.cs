/*
 * Derives day ranges, analysis periods, download state, signal quality and extra properties from a
 * workspace's device status, periods and statistics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.Status;
using BraneRix.Statistics;

namespace Lorvitor.ApplicationModel.Extensions
{
	public static class WorkspaceExtensions
	{
		#region Statistics

		/// <summary>
		/// None and Online use the recording's signal periods combined with the active period
		/// through &amp;; Downloading uses the download device's recording periods, or an empty
		/// period if the current device is not a download device. Any other status, such as
		/// Recording or Playback, throws ArgumentOutOfRangeException.
		/// </summary>
		public static Period GetDaysEnclosure(this IWorkspace workspace)
		{
			switch (workspace.DeviceStatus)
			{
				case DeviceStatus.None:
				case DeviceStatus.Online:
					return Days.DaysEnclosureFrom(workspace.Recording.Signals.ToPeriods(TimeSpan.Zero) & workspace.Periods.Active);
				case DeviceStatus.Downloading:
					return workspace.CurrentDevice is IDownloadDevice downloadDevice ? Days.DaysEnclosureFrom(downloadDevice.RecordingPeriods) : Period.Empty;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		public static Days GetDays(this IWorkspace workspace)
		{
			// Unlike GetDaysEnclosure, a workspace without a recording returns empty days before
			// the status switch.
			if (workspace.Recording == null)
				return Days.Empty;

			switch (workspace.DeviceStatus)
			{
				case DeviceStatus.None:
				case DeviceStatus.Online:
					return Days.From(workspace.Recording.Signals.ToPeriods(TimeSpan.Zero) & workspace.Periods.Active);
				case DeviceStatus.Downloading:
					return workspace.CurrentDevice is IDownloadDevice downloadDevice ? Days.From(downloadDevice.RecordingPeriods) : Days.From(new Periods());
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
		#endregion

		#region Recording

		/// <summary>
		/// Returns Period.Active if the workspace device is currently Recording.
		/// Otherwise returns Periods.Analysis.
		/// </summary>
		public static Period[] GetAnalysisPeriods(this IWorkspace workspace)
		{
			// While recording, the result is a one-element array holding a clone of the active
			// period rather than the shared instance.
			return workspace.CurrentDevice.IsRecording() ? new List<Period> { (Period)workspace.Periods.Active.Clone() }.ToArray() : workspace.Periods.Analysis.ToArray();
		}

		public static RecordingDownloadStatus GetRecordingDownloadStatus(this IWorkspace workspace)
		{
			// Downloading is checked first, so a download device that is downloading reports
			// Downloading even if it is also recording.
			if (workspace.CurrentDevice is IDownloadDevice device && device.IsDownloading)
				return RecordingDownloadStatus.Downloading;

			return workspace.CurrentDevice.IsRecording() ? RecordingDownloadStatus.Online : RecordingDownloadStatus.Ready;
		}
		#endregion

		public static KnownSignals ListKnownSignals(this IWorkspace workspace) => new KnownSignals(workspace);

		#region Signal Quality
		public static double? GetSignalQuality(this IWorkspace workspace, bool onlyActivePeriod)
		{
			var periods = onlyActivePeriod ? (Periods)workspace.Periods.Active : workspace.Periods.Analysis;
			var stats = workspace.Statistics.RecordingStats.InAnalysis()[periods];

			var sq = new[] {
				SignalUtility.GetCannulaFlowSignal(workspace)?.GetQuality(stats),
				SignalUtility.GetSaturationSignal(workspace)?.GetQuality(stats),
				SignalUtility.GetAbdomenSignal(workspace)?.GetQuality(stats),
				SignalUtility.GetThoraxSignal(workspace)?.GetQuality(stats)
			};

			// Missing signals give null quality and are skipped; with qualities 0.9, null, 0.7 and
			// 0.8 the result is 0.7, and with all four null it is null.
			if (!sq.Any(x => x.HasValue))
				return null;

			return sq.Where(x => x.HasValue).Min(x => x.Value);
		}
		#endregion

		#region Extra Properties
		// This should only be used if you have no alternative.  Extra Properties are not persisted along side the data.
		// This should be reserved for data transfer within the workspace as per levels.
		public static T GetExtraProperty<T>(this IWorkspace workspace, string key)
		{
			// A null workspace, a missing key or a value of another type yields default(T); for
			// example, an int stored under the key and read as string gives null.
			if (workspace?.ExtraProperties != null && workspace.ExtraProperties.TryGetValue(key, out var value) && value is T typedValue)
				return typedValue;
			return default(T);
		}
		#endregion
	}
}
