using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using log4net;

namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// Helper class containing functionality for handling signals and media channels.
	/// </summary>
	public class SignalUtility
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(SignalUtility));

		/// <summary>
		/// Gets the datetime from a Unix epoch time.
		/// </summary>
		/// <param name="time_t">The time_t.</param>
		/// <returns>A date time.</returns>
		public static DateTime Time_T2DateTime(uint time_t)
		{
			// 116444736000000000 is the count of 100 ns ticks between the Windows FILETIME origin
			// (1601-01-01) and the Unix epoch (1970-01-01), and 10,000,000 converts seconds to
			// ticks. For example, time_t 0 gives 1970-01-01 00:00. The result is rebuilt with
			// Unspecified kind, so the UTC tag is dropped and callers treat it as local recording
			// time.
			return new DateTime(DateTime.FromFileTimeUtc((10000000L * time_t) + 116444736000000000L).Ticks, DateTimeKind.Unspecified);
		}

		/// <summary>
		/// Format the given channel number. If the number is smaller than 0, it return 'Not Available'.
		/// </summary>
		/// <param name="number">The Number.</param>
		/// <returns>A string.</returns>
		public static string FormatChannelNumber(int number)
		{
			// Negative numbers mean no channel is assigned and show as the localized "not
			// available" text.
			return number < 0 ? Resources.Strings.NotAvailable : number.ToString();
		}

		/// <summary>
		/// Get most common marker type from a marker collection.
		/// </summary>
		/// <param name="results">Input Marker array.</param>
		/// <param name="searchPeriod">Input search period.</param>
		/// <returns>The most common marker type.</returns>
		public static MarkerType GetMostCommonMarker(Marker[] results, Period searchPeriod)
		{
			// A single marker is returned without checking its overlap with the search period.
			if (results.Length == 1)
			{
				return results.First().Key.Type;
			}

			if (results.Length > 1)
			{
				// Keys are type strings, so markers of the same type add up. The list iterates in
				// key order, and the strict ">" below keeps the alphabetically first type on a
				// tie.
				SortedList<string, double> durationStat = new SortedList<string, double>();

				// Stat each type duration.
				foreach (Marker marker in results)
				{
					// Intersection the marker period with search period, and use it to stat duration.
					Period intersectionPeriod = marker.Period & searchPeriod;
					// Markers that only touch the period or lie outside it add nothing. When every
					// marker does that, res stays empty and null is returned.
					if (intersectionPeriod.Duration.TotalSeconds > 0)
					{
						string markerType = marker.Key.Type.ToString();
						if (durationStat.ContainsKey(markerType))
						{
							durationStat[markerType] += intersectionPeriod.Duration.TotalSeconds;
						}
						else
						{
							durationStat.Add(markerType, intersectionPeriod.Duration.TotalSeconds);
						}
					}
				}

				// Find the most common type by comparing these statistics.
				double maxDuration = 0;
				string res = string.Empty;
				foreach (KeyValuePair<string, double> stat in durationStat)
				{
					if (stat.Value > maxDuration)
					{
						maxDuration = stat.Value;
						res = stat.Key;
					}
				}

				// The winning type is rebuilt from its ToString form, so MarkerType.Parse must
				// accept that format.
				return string.IsNullOrEmpty(res) ? null : MarkerType.Parse(res);
			}

			return null;
		}

		/// <summary>
		/// Determines whether the recording has a specific given media channel.
		/// </summary>
		/// <param name="recording">The recording.</param>
		/// <param name="type">Type of the media channel.</param>
		/// <returns><c>true</c> if the given channel type exist; otherwise, <c>false</c>.</returns>
		public static bool HasMediaChannel(IRecording recording, MediaType type)
		{
			if (recording == null || recording.MediaChannels.Count == 0)
			{
				return false;
			}

			foreach (IMediaChannel channel in recording.MediaChannels)
			{
				// Every flag in the requested type must be set on the channel, so a combined
				// request needs one channel that carries all the flags.
				if ((channel.Type & type) == type)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets the impedance of the signal at the given timestamp.
		/// </summary>
		/// <param name="recording">The <see cref="Recording"/> from where the signal is taken.</param>
		/// <param name="signal">The signal.</param>
		/// <param name="timeStamp">The timestamp within the recording to use when reading the signal.</param>
		/// <returns>A double. If the signal is <c>null</c>, the recording is <c>null</c> or it's not possible to call the <c>ReadSamples</c> successfully, the method returns <c>Double.NaN</c>.</returns>
		public static double GetImpedance(IRecording recording, ISignal signal, DateTime timeStamp)
		{
			if (recording == null || signal == null)
			{
				return double.NaN;
			}

			ISourceSignal source = signal as ISourceSignal;
			if (source != null)
			{
				// For a derived signal the result is the largest impedance among its sources.
				// Math.Max returns NaN if any source yields NaN. With no sources, double.MinValue
				// is returned, not NaN.
				double maxImpedance = double.MinValue;
				foreach (ISignal sourceSignal in source.Sources)
				{
					maxImpedance = Math.Max(maxImpedance, GetImpedance(recording, sourceSignal, timeStamp));
				}

				return maxImpedance;
			}

			// A level is read only when the recording holds a matching "Imp."-prefixed type with
			// the same subtype. Otherwise the result is NaN.
			ISignal impedanceSignal = recording.Signals[SignalType.Parse("Imp." + signal.Info.Type.MainType, signal.Info.Type.SubType)];
			if (impedanceSignal != null)
			{
				// Only the first sample of a 2 s window is returned. An empty read falls through
				// to NaN.
				double[] value = impedanceSignal.ReadSamples(timeStamp, TimeSpan.FromSeconds(2));
				if (value.Length > 0)
				{
					return value[0];
				}
			}

			return double.NaN;
		}

		/// <summary>
		/// Gets all signal types from workspace and standard signal types.
		/// </summary>
		/// <param name="workspace">The document workspace.</param>
		/// <returns>All signal types array.</returns>
		public static SignalType[] GetAllSignalTypes(IWorkspace workspace)
		{
			var allSignals = new List<SignalType>();
			allSignals.AddRange(workspace.Application.SignalTypes.Types);
			allSignals.AddRange(SignalTypeUtilities.GetStandardReferenceDerivations());
			allSignals.AddRange(SignalTypeUtilities.GetStandardBaselines());

			// The list is sorted before duplicates are removed, so the output is in sorted order.
			// Distinct relies on SignalType equality.
			allSignals.Sort();
			return allSignals.Distinct().ToArray();
		}

		private static ISignal GetSignalFromGroupOrList(string groupName, SignalType[] signalTypes, IWorkspace workspace)
		{
			// Returns null rather than throwing when the workspace, the recording or its signal
			// list is absent.
			if (workspace?.Recording?.Signals == null)
			{
				return null;
			}

			ISignalGroup group = workspace.Application?.SignalTypes?.Groups?.Find(groupName);
			ISignal signal = null;
			if (group != null)
			{
				// A configured group has priority. The type list is the fallback only when the
				// group is missing or matches no signal in the recording.
				signal = workspace.Recording.Signals[group];
			}

			// A null type list means the lookup uses the group alone.
			if (signal == null && signalTypes != null)
			{
				signal = workspace.Recording.Signals[signalTypes];
			}

			return signal;
		}

		/// <summary>
		/// Gets the airflow signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetAirflowSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("CannulaFlow", SignalTypeUtilities.GetAirflowSignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the saturation signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetSaturationSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("Saturation", SignalTypeUtilities.GetSpO2SignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the RIP phase signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetRIPPhaseSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("Phase", SignalTypeUtilities.GetRIPPhaseSignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the RIP sum signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetRIPSumSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("Sum", SignalTypeUtilities.GetRIPSumSignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the CO2 signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetCO2Signal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("CO2", SignalTypeUtilities.GetCO2SignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the cannula flow signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetCannulaFlowSignal(IWorkspace workspace)
		{
			if (workspace == null)
			{
				return null;
			}

			// This lookup uses the type list alone and skips any configured group.
			return workspace.Recording?.Signals?[SignalTypeUtilities.GetCannulaFlowSignalTypes()];
		}

		/// <summary>
		/// Gets the left leg signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetLeftLegSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("LimbMovementLeft", null, workspace);
		}

		/// <summary>
		/// Gets the right leg signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetRightLegSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("LimbMovementRight", null, workspace);
		}

		/// <summary>
		/// Gets any leg signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetAnyLegSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("LimbMovement", null, workspace);
		}

		/// <summary>
		/// Gets the abdomen signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetAbdomenSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("Abdomen", SignalTypeUtilities.GetAbdomenSignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the thorax signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetThoraxSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("Thorax", SignalTypeUtilities.GetThoraxSignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the heart rate signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetHeartRateSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("HeartRate", SignalTypeUtilities.GetHeartRateSignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the pulse signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetPulseSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("Pulse", SignalTypeUtilities.GetPulseSignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the CPAP pressure signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetCPAPPressureSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("CPAPPressure", SignalTypeUtilities.GetCPAPPressureSignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the set pressure signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetSetPressureSignal(IWorkspace workspace)
		{
			// An empty group name is passed so this lookup relies on the type list alone, assuming
			// no group is registered under that name.
			return GetSignalFromGroupOrList(string.Empty, SignalTypeUtilities.GetSetPressureSignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the leak pressure signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetLeakPressureSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList(string.Empty, SignalTypeUtilities.GetLeakPressureSignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the PTT signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetPTTSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("PTT", SignalTypeUtilities.GetPTTSignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the etCO2 signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetEtCO2Signal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("EtCO2", SignalTypeUtilities.GetEtCO2SignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the resp rate signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetRespRateSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("RespRate", SignalTypeUtilities.GetRespRateSignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the audio db signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetAudioDBSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("AudioVolumeDB", SignalTypeUtilities.GetAudioVolumeSignalTypes(), workspace);
		}

		/// <summary>
		/// Gets the flattening signal.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <returns>An <see cref="ISignal"/>.</returns>
		public static ISignal GetFlatteningSignal(IWorkspace workspace)
		{
			return GetSignalFromGroupOrList("Flattening", SignalTypeUtilities.GetFlatteningSignalTypes(), workspace);
		}

		/// <summary>
		/// Calculates the wear time periods from an array of device events.
		/// </summary>
		/// <param name="events">The device events array.</param>
		/// <returns>The periods when the device was being worn.</returns>
		public static Periods GetDeviceEventsPeriods(DeviceEvent[] events)
		{
			// Wear time is built by pairing DeviceOn (RecordingStarted) with the next DeviceOff (RecordingStopped). The working period
			// starts as (MinValue, MaxValue), so the first DeviceOn is accepted and a DeviceOff
			// before any DeviceOn is caught by the From check below. A DeviceOn seen while a
			// period is already open is ignored, and a trailing DeviceOn with no DeviceOff adds
			// nothing. Events are taken in array order, so they must already be sorted by date.
			Periods deviceOnPeriods = new Periods();
			Period deviceOnPeriod = new Period(DateTime.MinValue, DateTime.MaxValue);

			foreach (DeviceEvent deviceEvent in events)
			{
				if (deviceEvent.Type == DeviceEventType.RecordingStarted && deviceOnPeriod.From == DateTime.MinValue)
				{
					// To is set to MinValue to mark the period as open, which is what the
					// DeviceOff branch tests for.
					deviceOnPeriod = new Period(deviceEvent.Date, DateTime.MinValue);
				}

				if (deviceEvent.Type == DeviceEventType.RecordingStopped && deviceOnPeriod.To == DateTime.MinValue)
				{
					// This branch is reached only for a DeviceOff that comes before every DeviceOn
					// in the array. The whole result is discarded, so an empty set is returned. A
					// DeviceOff after an already closed pair is ignored, because the reset below
					// sets To back to MaxValue.
					if (deviceOnPeriod.From == DateTime.MinValue)
					{
						deviceOnPeriods = new Periods();
						break; // Only 'Device Off', no 'Device On', no wear time.
					}
					else
					{
						deviceOnPeriod = new Period(deviceOnPeriod.From, deviceEvent.Date);
						deviceOnPeriods.Add(deviceOnPeriod);
						// Resetting to the initial (MinValue, MaxValue) state reopens the DeviceOn
						// check for the next pair.
						deviceOnPeriod = new Period(DateTime.MinValue, DateTime.MaxValue);
					}
				}
			}

			return deviceOnPeriods;
		}

		/// <summary>
		/// Gets the video activity channel template.
		/// </summary>
		/// <returns>A channel template to create the video activity signal.</returns>
		public static ChannelTemplate GetVideoActivityTemplate()
		{
			ChannelTemplate videoActivityTemplate = new ChannelTemplate();
			videoActivityTemplate.SamplingRate = 10d;
			videoActivityTemplate.Label = Strings.VideoActivity;
			videoActivityTemplate.Type = SignalTypes.VideoActivity;
			videoActivityTemplate.Unit = string.Empty;
			videoActivityTemplate.Format = DataFormat.Int24;
			videoActivityTemplate.Offset = 0d;
			// Stored values are scaled by 0.001, so a raw 1000 reads as 1.0.
			videoActivityTemplate.Scale = 0.001d;
			// Fixed channel number for the generated video activity channel.
			videoActivityTemplate.ChannelNumber = 1000;

			return videoActivityTemplate;
		}

		/// <summary>
		/// Determines whether the given signal type is bipolar.
		/// </summary>
		/// <param name="signalType">The signal type.</param>
		/// <returns><c>true</c> if the given type is bipolar; otherwise, <c>false</c>.</returns>
		public static bool IsBipolar(SignalType signalType)
		{
			// A type is bipolar when its main type is not in the referencable list
			// (case-insensitive, current culture), or when it carries both a reference and a
			// subtype. A referencable main type with no reference or no subtype is unipolar.
			return SignalTypeUtilities.GetReferencableMainTypes().Count(x => string.Compare(x, signalType.MainType, StringComparison.CurrentCultureIgnoreCase) == 0) <= 0
					|| (!string.IsNullOrEmpty(signalType.Reference) && !string.IsNullOrEmpty(signalType.SubType));
		}
	}
}
