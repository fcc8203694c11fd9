/*
 * Imports the scoring of a SomnoStar recording. LoadScoring reads a mixer file of 30-second epochs
 * into sleep-stage and body-position markers, then reads an event file of fixed-size binary
 * records into event markers, then reads an optional technician-notes text file. All markers go
 * into one KeyToMarkers under an imported ScoringKey, which is handed with one revision to the
 * IScorings. Each file loader catches and logs its own exceptions, so a missing or damaged file
 * keeps whatever markers were added before the failure, and loading goes on. The private
 * converters turn SomnoStar codes into MarkerType and SignalType values, falling back to an
 * unknown type or null when no mapping exists.
 */
using BraneRix.DataEngine.Mapping;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.CommonStrings;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ScoringEngine;
using Lorvitor.ScoringEngine.Groups;
using log4net;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BraneRix.DataEngine.SomnoStarFileFormat
{
	public class SomnoStarEventReader
	{
		public SomnoStarEventReader()
		{
		}

		private static readonly ILog log = LogManager.GetLogger(typeof(SomnoStarEventReader));

		/// <summary>
		/// Reads a header of two little-endian UInt16 values, format id and event count, then that
		/// many records, each exactly the marshalled size of DeviceRecordHeader; records whose id
		/// maps to the unknown type are dropped and the rest are appended to markers.Markers.
		/// </summary>
		public static void LoadEventFile(string eventFile, KeyToMarkers markers, ISignals signals, DateTime startTime)
		{
			BinaryReader binaryReader = null;
			try
			{
				int eventIndex = 0;
				binaryReader = FileReader.GetFileReader(eventFile, false);
				// Makes sure the header is read from byte 0, whatever position the reader from
				// FileReader is at.
				binaryReader.BaseStream.Seek(0L, SeekOrigin.Begin);
				DeviceRecordHeader somnoStarEventStruct;
				MarkerType markerType;
				ushort eventCount;
				ushort formatId = binaryReader.ReadUInt16();
				eventCount = binaryReader.ReadUInt16();
				log.InfoFormat("Format ID = {0}, Number of events: {1}", formatId, eventCount);
				int recordSize = Marshal.SizeOf(typeof(DeviceRecordHeader));
				for (eventIndex = 0; eventIndex < eventCount; eventIndex++)
				{
					Lorvitor.ComponentModel.Marker marker;
					// The record bytes are pinned so Marshal.PtrToStructure can copy them from a
					// fixed address into the struct, and the handle is freed straight after so the
					// buffer does not stay pinned.
					GCHandle gCHandle = GCHandle.Alloc(binaryReader.ReadBytes(recordSize), GCHandleType.Pinned);
					somnoStarEventStruct = (DeviceRecordHeader)Marshal.PtrToStructure(gCHandle.AddrOfPinnedObject(), typeof(DeviceRecordHeader));
					gCHandle.Free();
					markerType = ConvertSomnoStarEventTypeToAgamaMarkerType(somnoStarEventStruct.recordId);
					if (!object.Equals(markerType, FullTypes.Unknown.Default))
					{
						// The period is built relative to startTime from the record's sampleRate,
						// duration, gain and offset fields as they stand, and the signal comes
						// from ConvertSignalNrToSignalType.
						marker = new Lorvitor.ComponentModel.Marker(SomnoStarUtils.CreatePeriod(startTime, somnoStarEventStruct.sampleRate, somnoStarEventStruct.duration, somnoStarEventStruct.gain, somnoStarEventStruct.offset), markerType, ConvertSignalNrToSignalType(somnoStarEventStruct.channels, signals, markerType), null);
						markers.Markers.Add(marker);
					}
				}
				return;
			}
			catch (Exception ex)
			{
				// Any exception is logged and swallowed, and markers already appended stay in the
				// list.
				log.Error("Could not read event file", ex);
				return;
			}
			finally
			{
				if (binaryReader != null)
				{
					binaryReader.Close();
				}
			}
		}

		/// <summary>
		/// Starts from FullTypes.Unknown.Default, which LoadEventFile treats as skip this record.
		/// Awakening and REM_Awakening both give State.Awake. PAC, PVC and the two user-defined ids
		/// are logged and left unknown, NoEvent and PersistantSleep stay unknown silently, and ids
		/// without a named case are logged with their number.
		/// </summary>
		private static MarkerType ConvertSomnoStarEventTypeToAgamaMarkerType(int event_id)
		{
			MarkerType result = FullTypes.Unknown.Default;
			SomnoStarEventType eventType = (SomnoStarEventType)event_id;
			switch (eventType)
			{
			case SomnoStarEventType.CenHypop:
				result = FullTypes.Hypopnea.Central;
				break;
			case SomnoStarEventType.MixHypop:
				result = FullTypes.Hypopnea.Default;
				break;
			case SomnoStarEventType.ObsHypop:
				result = FullTypes.Hypopnea.Obstructive;
				break;
			case SomnoStarEventType.CenApnea:
				result = FullTypes.Apnea.Central;
				break;
			case SomnoStarEventType.MixApnea:
				result = FullTypes.Apnea.Mixed;
				break;
			case SomnoStarEventType.ObsApnea:
				result = FullTypes.Apnea.Obstructive;
				break;
			case SomnoStarEventType.Arousal:
				result = FullTypes.Arousal.Spontaneous;
				break;
			case SomnoStarEventType.Awakening:
				result = FullTypes.State.Awake;
				break;
			case SomnoStarEventType.Movement:
				result = FullTypes.Activity.Movement;
				break;
			case SomnoStarEventType.PAC:
			case SomnoStarEventType.PVC:
			case SomnoStarEventType.UserDefined1:
			case SomnoStarEventType.UserDefined2:
				log.InfoFormat("Event type {0} is not converted", eventType);
				break;
			case SomnoStarEventType.Desat:
				result = FullTypes.OxygenSaturation.Drop;
				break;
			case SomnoStarEventType.REM_Awakening:
				result = FullTypes.State.Awake;
				break;
			case SomnoStarEventType.LightsOut:
				result = FullTypes.Period.LightsOff;
				break;
			case SomnoStarEventType.LightsOn:
				result = FullTypes.Period.LightsOn;
				break;
			case SomnoStarEventType.MontageChange:
				result = FullTypes.Technician.MontageChange;
				break;
			case SomnoStarEventType.EEG_Calibration:
				result = FullTypes.Device.Notification;
				break;
			case SomnoStarEventType.Limb_Activity:
				result = FullTypes.LimbMovement.Twitch;
				break;
			case SomnoStarEventType.Snoring:
				result = FullTypes.Snore.Train;
				break;
			case SomnoStarEventType.Brady:
				result = FullTypes.Arrhythmia.Bradycardia;
				break;
			case SomnoStarEventType.Tachy:
				result = FullTypes.Arrhythmia.Tachycardia;
				break;
			case SomnoStarEventType.CheyneStokes:
				result = FullTypes.Breathing.CheyneStokes;
				break;
			case SomnoStarEventType.PeriodicBreathing:
				result = FullTypes.Breathing.Periodic;
				break;
			case SomnoStarEventType.Feeding:
				result = FullTypes.Technician.Feeding;
				break;
			case SomnoStarEventType.HypoVent:
				result = FullTypes.Ventilation.Hypoventilation;
				break;
			case SomnoStarEventType.NoEvent:
			case SomnoStarEventType.PersistantSleep:
				break;
			default:
				log.InfoFormat("No known conversion for event id {0}, type {1}", event_id, eventType);
				break;
			}
			return result;
		}

		/// <summary>
		/// The mapper's preferred signal for the marker type wins. Otherwise the event channel is
		/// taken as 1-based, so channel 3 selects signals[2]. Channel 0, which gives index -1, or a
		/// channel beyond signals.Count falls back to the EKG signal's type.
		/// </summary>
		private static SignalType ConvertSignalNrToSignalType(ushort eventChannel, ISignals signals, MarkerType markerType)
		{
			SignalType signalType = SignalMarkerMapper.Instance.MapMarkerTypToPreferredSignal(markerType, signals);
			if ((object)signalType != null)
			{
				return signalType;
			}
			string name = (string)(StringExpression)markerType.Name;
			int channelIndex = eventChannel - 1;
			if (channelIndex >= signals.Count)
			{
				log.DebugFormat("No matching signal in signals for channel nr {0}; defaulting to first signal.", eventChannel, name);
			}
			if (channelIndex < 0 || channelIndex >= signals.Count)
			{
				return signals[SignalTypes.EKG].Info.Type;
			}
			return signals[channelIndex].Info.Type;
		}

		/// <summary>
		/// All three file names derive from uuid: uuid ab gives Mixer_ab.bin, Mixer_ab.unixtime_uec
		/// and Mixer_ab_tec.txt. The revision is added only after all three loaders have run, and
		/// scorings.Load comes last.
		/// </summary>
		internal static void LoadScoring(string somnoStarDir, string uuid, IScorings scorings, ISignals signals, DateTime startTime)
		{
			var loadResults = new ScoringLoadResults();
			ScoringKey scoringKey = new ScoringKey(ResourceText.GetLabelText(), string.Format(ResourceText.GetDescriptionText(), uuid), ScoringType.Imported);
			KeyToMarkers markers = new KeyToMarkers(scoringKey);
			LoadMixerFile(Path.Combine(somnoStarDir, "Mixer_" + uuid + ".bin"), markers, signals, startTime);
			loadResults.Add(markers.Key, markers.Markers);
			LoadEventFile(Path.Combine(somnoStarDir, "Mixer_" + uuid + ".unixtime_uec"), markers, signals, startTime);
			LoadTechnotes(Path.Combine(somnoStarDir, "Mixer_" + uuid + "_tec.txt"), startTime, markers.Markers);
			loadResults.Revisions.Add(new Revision(string.Format(ResourceText.GetDescriptionText(), uuid), 0, string.Empty, null, DateTime.Now, new ScoringKey[1]
			{
				scoringKey
			}, false));
			scorings.Load(loadResults, true);
		}

		private static void LoadTechnotes(string technotesFile, DateTime startTime, IMarkerContainer markers)
		{
			try
			{
				// A missing technotes file is skipped without error, while read or parse failures
				// are logged and swallowed.
				if (File.Exists(technotesFile))
				{
					TechNotesLoader.LoadTechnotes(File.ReadAllText(technotesFile), startTime).ForEach(markers.Add);
				}
			}
			catch (Exception ex)
			{
				log.Error("Could not load technotes", ex);
			}
		}

		/// <summary>
		/// The header holds the epoch count, an unused UInt16 and a header length; the bytes
		/// counted by that length are skipped before the epoch records start.
		/// </summary>
		private static void LoadMixerFile(string eventFile, KeyToMarkers markers, ISignals signals, DateTime startTime)
		{
			BinaryReader binaryReader = null;
			// This first signal is attached to every position marker.
			var defaultSignalType = signals[0].Info.Type;
			try
			{
				binaryReader = FileReader.GetFileReader(eventFile, false);
				ushort epochCount = binaryReader.ReadUInt16();
				binaryReader.ReadUInt16();
				ushort headerLength = binaryReader.ReadUInt16();
				binaryReader.BaseStream.Seek(headerLength, SeekOrigin.Current);
				// A one-element char array holds '\0', so TrimEnd strips NUL padding, turning
				// "1\0" into "1".
				char[] trimChars = new char[1];
				// Position markers are run-length encoded. This one starts as a zero-length
				// Unknown marker at startTime and is flushed each time the position changes. For
				// example, positions 1, 1, 3 give the empty Unknown marker, a 60-second Supine
				// marker and a 30-second Left marker.
				Lorvitor.ComponentModel.Marker marker = new Lorvitor.ComponentModel.Marker(new Lorvitor.ComponentModel.Period(startTime, startTime), FullTypes.Position.Unknown, defaultSignalType, null);
				// Each 28-byte record holds a skipped Int16, two ASCII stage characters, the
				// position, five skipped Int16 values, the epoch number, one more skipped Int16
				// and 8 skipped bytes.
				for (int epochIndex = 0; epochIndex < epochCount; epochIndex++)
				{
					binaryReader.ReadInt16();
					string text = System.Text.Encoding.ASCII.GetString(binaryReader.ReadBytes(2)).TrimEnd(trimChars);
					short position = binaryReader.ReadInt16();
					binaryReader.ReadInt16();
					binaryReader.ReadInt16();
					binaryReader.ReadInt16();
					binaryReader.ReadInt16();
					binaryReader.ReadInt16();
					short epoch = binaryReader.ReadInt16();
					binaryReader.ReadInt16();
					binaryReader.BaseStream.Seek(8L, SeekOrigin.Current);
					// Epoch numbers count 30-second epochs from startTime, so epoch 4 starts 120
					// seconds in.
					var time = startTime.AddSeconds(epoch * 30);
					// Unrecognised stage text yields null, and no stage marker is added for that
					// epoch.
					MarkerType markerType = ConvertStagesToMarkerType(text);
					if ((object)markerType != null)
					{
						markers.Markers.Add(new Lorvitor.ComponentModel.Marker(new Lorvitor.ComponentModel.Period(time, time.AddSeconds(30.0)), markerType));
					}
					MarkerType periodType = ConvertPositionToPeriod(position);
					if (periodType.CompareTo(marker.Key.Type) != 0)
					{
						markers.Markers.Add(marker);
						marker = new Lorvitor.ComponentModel.Marker(new Lorvitor.ComponentModel.Period(time, time.AddSeconds(30.0)), periodType, defaultSignalType, null);
					}
					else
					{
						// A run grows by a fixed 30 seconds per epoch and does not check that this
						// epoch follows the previous one.
						marker.Period.Duration = marker.Period.Duration.Add(TimeSpan.FromSeconds(30.0));
					}
				}
				// Flushes the last run, which the loop never adds itself.
				markers.Markers.Add(marker);
				return;
			}
			catch (Exception ex)
			{
				log.Error("Could not read mixer file", ex);
				return;
			}
			finally
			{
				if (binaryReader != null)
				{
					binaryReader.Close();
				}
			}
		}

		private static MarkerType ConvertPositionToPeriod(short position)
		{
			// Codes 1 and 2 both mean supine, while 0 and any unlisted code give Unknown, which
			// merges with the initial Unknown run.
			switch (position)
			{
			case 0:
				return FullTypes.Position.Unknown;
			case 1:
			case 2:
				return FullTypes.Position.Supine;
			case 3:
				return FullTypes.Position.Left;
			case 4:
				return FullTypes.Position.Right;
			case 5:
				return FullTypes.Position.Prone;
			default:
				return FullTypes.Position.Unknown;
			}
		}

		private static MarkerType ConvertStagesToMarkerType(string stages)
		{
			// Stages 3 and 4 are both reported as N3, and any other text returns null.
			switch (stages)
			{
			case "0":
				return FullTypes.Sleep.Wake;
			case "1":
				return FullTypes.Sleep.N1;
			case "2":
				return FullTypes.Sleep.N2;
			case "3":
				return FullTypes.Sleep.N3;
			case "4":
				return FullTypes.Sleep.N3;
			case "R":
				return FullTypes.Sleep.REM;
			default:
				return null;
			}
		}
	}
}
