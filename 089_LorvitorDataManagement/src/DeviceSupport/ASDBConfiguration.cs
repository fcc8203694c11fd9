/*
 * Holds the settings for a device recording, turns them into line-based command text and back, and
 * lists the signal types they produce. ToString writes a header line followed by one command per
 * line. FromString splits that text into lines and each line on '=' and ';', then dispatches on
 * the first token through SetParameter to the setter helpers or to the nested sensor
 * configurations' own parsers. The firmware version given at construction can force the effective
 * version down to 1, which drops the battery and EtCO2 parts from both the text and the
 * signal-type list.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine.DeviceSupport;
using System;
using System.Collections.Generic;
using System.Text;

namespace Lorvitor.DataManagement.DeviceSupport
{
	[Serializable]
	public class ASDBConfiguration
	{
		#region Private Variables

		/// <summary>
		/// Sound playback starts on, and parsed text can only turn it on (via SetArousalAllowed),
		/// never off.
		/// </summary>
		private bool _allowSoundPlayback = true;
		private bool _recordGravity;
		private bool _recordAbdomenBelt;
		private bool _recordThoraxBelt;
		private bool _recordSnoringEnvelope;
		private bool _recordSnoringSounds;
		private bool _recordPressure;
		private bool _maskPressure;

		private int _recordingDuration;
		private int _numberOfNights;
		private LorvitorDeviceConstants.BatteryType _batteryType;

		/// <summary>
		/// The sub-configurations are created eagerly, so GetSignalTypes and ToString read their
		/// flags without null checks; this holds unless a caller assigns null through the setters.
		/// </summary>
		private LMConfiguration _lmlConfig = new LMConfiguration(LMConfiguration.LMLocation.Left);
		private LMConfiguration _lmrConfig = new LMConfiguration(LMConfiguration.LMLocation.Right);
		private SpO2Configuration _oximeterConfiguration = new SpO2Configuration();
		private EtCO2Configuration _etCO2Configuration = new EtCO2Configuration();
		private EXGConfiguration _exg1Config = new EXGConfiguration(1);
		private EXGConfiguration _exg2Config = new EXGConfiguration(2);

		/// <summary>
		/// Values written when nothing is set: version 2, empty hash, language "en", no start time
		/// (DateTime.MinValue) and advanced mode on.
		/// </summary>
		private int _version = 2;
		private string _hashCode = string.Empty;
		private string _language = "en";
		private DateTime _startTime = DateTime.MinValue;
		private bool _advancedMode = true;

		// Explicit Firmware Version to determine whether appropriate
		// to use some features.
		private Version _firmwareVersion;
		#endregion

		public ASDBConfiguration(Version firmwareVersion)
		{
			_firmwareVersion = firmwareVersion;
		}

		/// <summary>
		/// Compares the firmware against 1.2.0.5000; for example, 1.2.0.4999 returns true and the
		/// effective version becomes 1. Any exception during the comparison is swallowed and
		/// returns false, leaving the stored version in force.
		/// </summary>
		private bool OverrideAsVersion()
		{
			try
			{
				var threshold = new Version(1, 2, 0, 5000);

				return _firmwareVersion < threshold;
			}
			catch { }

			return false;

		}

		#region Public Properties

		public string Language { get { return _language; } set { _language = value; } }
		public int Version { get { return _version; } set { _version = value; } }
		public string Hash { get { return _hashCode; } set { _hashCode = value; } }
		public LorvitorDeviceConstants.BatteryType Battery { get { return _batteryType; } set { _batteryType = value; } }

		public DateTime StartTime { get { return _startTime; } set { _startTime = value; } }
		public int RecordingDuration { get { return _recordingDuration; } set { _recordingDuration = value; } }
		public int NumberOfNights { get { return _numberOfNights; } set { _numberOfNights = value; } }
		public bool RecordPressure { get { return _recordPressure; } set { _recordPressure = value; } }
		public bool MaskPressure { get { return _maskPressure; } set { _maskPressure = value; } }

		public bool RecordGravity { get { return _recordGravity; } set { _recordGravity = value; } }
		public bool RecordAbdomenBelt { get { return _recordAbdomenBelt; } set { _recordAbdomenBelt = value; } }
		public bool RecordThoraxBelt { get { return _recordThoraxBelt; } set { _recordThoraxBelt = value; } }
		public bool RecordSnoringEnvelope { get { return _recordSnoringEnvelope; } set { _recordSnoringEnvelope = value; } }
		public bool RecordSnoringSounds { get { return _recordSnoringSounds; } set { _recordSnoringSounds = value; } }
		public bool AllowSoundPlayback { get { return _allowSoundPlayback; } set { _allowSoundPlayback = value; } }

		public LMConfiguration LeftLMConfiguration { get { return _lmlConfig; } set { _lmlConfig = value; } }
		public LMConfiguration RightLMConfiguration { get { return _lmrConfig; } set { _lmrConfig = value; } }
		public SpO2Configuration OximeterConfiguration { get { return _oximeterConfiguration; } set { _oximeterConfiguration = value; } }
		public EtCO2Configuration EtCO2Configuration { get { return _etCO2Configuration; } set { _etCO2Configuration = value; } }
		public EXGConfiguration EXG1Config { get { return _exg1Config; } set { _exg1Config = value; } }
		public EXGConfiguration EXG2Config { get { return _exg2Config; } set { _exg2Config = value; } }

		public bool AdvancedMode { get { return _advancedMode; } set { _advancedMode = value; } }

		/// <summary>
		/// Returns type strings in the same order ToString writes the streams, but the LM
		/// configurations contribute nothing here. Abdomen, thorax and snoring envelope each add
		/// the same millivolt float type, so the array can hold repeats.
		/// </summary>
		public string[] GetSignalTypes()
		{
			var types = new List<string>();

			var recordingVersion = _version;

			if (OverrideAsVersion())
			{
				//upper versioned configs with older firmware, reset to v1
				recordingVersion = 1;
			}


			if (RecordGravity)
			{
				types.Add(SignalType.Parse(Strings.Internal_Gravity, DataType.Integer).ToString());
				types.Add(SignalType.Parse(Strings.Internal_Roll, DataType.Float).ToString());
				types.Add(SignalType.Parse(Strings.Internal_Pitch, DataType.Float).ToString());
			}

			if (RecordAbdomenBelt)
				types.Add(SignalType.Parse(Strings.Units_Physical_MilliVolt, DataType.Float).ToString());

			if (RecordThoraxBelt)
				types.Add(SignalType.Parse(Strings.Units_Physical_MilliVolt, DataType.Float).ToString());

			if (RecordSnoringEnvelope)
				types.Add(SignalType.Parse(Strings.Units_Physical_MilliVolt, DataType.Float).ToString());

			if (RecordSnoringSounds)
				types.Add(SignalTypes.Audio.ToString());

			// Mask pressure is listed as float and nasal pressure as short; MaskPressure only
			// matters when RecordPressure is set.
			if (RecordPressure)
			{
				if (MaskPressure)
					types.Add(SignalType.Parse(Strings.Units_Physical_Pa, DataType.Float).ToString());
				else
					types.Add(SignalType.Parse(Strings.Units_Physical_Pa, DataType.Short).ToString());
			}


			if (EXG1Config.RecordEXG)
			{
				types.AddRange(_exg1Config.GetSignalTypes());
			}

			if (EXG2Config.RecordEXG)
			{
				types.AddRange(_exg2Config.GetSignalTypes());
			}

			if (OximeterConfiguration.RecordOximetry)
			{
				types.AddRange(_oximeterConfiguration.GetSignalTypeNames());
			}

			// EtCO2 needs an effective version above 1, so a version 2 configuration on firmware
			// below 1.2.0.5000 leaves it out.
			if (recordingVersion > 1 && EtCO2Configuration.RecordEtCO2)
			{
				types.AddRange(_etCO2Configuration.GetSignalTypes());
			}

			return types.ToArray();
		}

		#endregion

		#region ToString
		public override string ToString()
		{
			var sb = new StringBuilder();

			var recordingVersion = _version;

			if (OverrideAsVersion())
			{
				//upper versioned configs with older firmware, reset to v1
				recordingVersion = 1;
			}

			// Header example: version 2, hash "h", a start time and 3 nights gives
			// "Shh-I-Am-Advanced;2;h;<compact start time>;3". The nights field appears only with a
			// start time, and the start time only when it is later than DateTime.MinValue.
			sb.Append("Shh-I-Am-Advanced;");
			sb.Append(recordingVersion);
			sb.Append(';');
			sb.Append(_hashCode);
			if (_startTime > DateTime.MinValue)
			{
				sb.Append(';');
				sb.Append(_startTime.ToCompactISOString(false));
				if (_numberOfNights > 0)
				{
					sb.Append(';');
					sb.Append(_numberOfNights);
				}
			}
			sb.AppendLine();

			// A zero duration leaves this line empty, which FromString drops because it splits
			// with RemoveEmptyEntries.
			if (_recordingDuration != 0) { sb.Append("SetRecordingDuration="); sb.Append(_recordingDuration.ToString()); }
			sb.AppendLine();
			if (AdvancedMode) { sb.Append("SetAdvancedModeOn"); sb.AppendLine(); }
			// SetParameter has no case for SetLanguage, so FromString leaves Language at "en"
			// whatever this line holds.
			sb.AppendLine(string.Format("SetLanguage=={0}", _language));

			// The battery type is written as its integer value, and only for effective versions
			// above 1.
			if (recordingVersion > 1)
			{
				sb.AppendLine(string.Format("SetBat={0}", (int)_batteryType));
			}

			// Each stream line has the form SetStreamOn=label;signal type;number;extra, and
			// SetStream reads it back through the label in the second token.
			if (RecordGravity)
			{
				sb.Append("SetStreamOn=");
				sb.Append(Strings.Label_XAxis);
				sb.Append(';');
				sb.Append(SignalType.Parse(Strings.Internal_Gravity, DataType.Integer).ToString());
				sb.Append(';');
				sb.Append(10);
				sb.Append(";BackGround=Gray");
				sb.AppendLine();

				sb.Append("SetStreamOn=");
				sb.Append(Strings.Label_YAxis);
				sb.Append(';');
				sb.Append(SignalType.Parse(Strings.Internal_Roll, DataType.Float).ToString());
				sb.Append(';');
				sb.Append(10);
				sb.Append(";BackGround=Gray");
				sb.AppendLine();

				sb.Append("SetStreamOn=");
				sb.Append(Strings.Label_ZAxis);
				sb.Append(';');
				sb.Append(SignalType.Parse(Strings.Internal_Pitch, DataType.Float).ToString());
				sb.Append(';');
				sb.Append(10);
				sb.Append(";BackGround=Gray");
				sb.AppendLine();
			}

			if (RecordAbdomenBelt)
			{
				sb.Append("SetStreamOn=");
				sb.Append(Strings.Label_Abdomen);
				sb.Append(';');
				sb.Append(SignalType.Parse(Strings.Units_Physical_MilliVolt, DataType.Float).ToString());
				sb.Append(';');
				sb.Append(20);
				sb.Append(";BackGround=White");
				sb.AppendLine();
			}


			if (RecordThoraxBelt)
			{
				sb.Append("SetStreamOn=");
				sb.Append(Strings.Label_Thorax);
				sb.Append(';');
				sb.Append(SignalType.Parse(Strings.Units_Physical_MilliVolt, DataType.Float).ToString());
				sb.Append(';');
				sb.Append(20);
				sb.Append(";BackGround=White");
				sb.AppendLine();
			}

			if (RecordSnoringEnvelope)
			{
				sb.Append("SetStreamOn=");
				sb.Append(Strings.Label_AudioVolume);
				sb.Append(';');
				sb.Append(SignalType.Parse(Strings.Units_Physical_MilliVolt, DataType.Float).ToString());
				sb.Append(';');
				sb.Append(20);
				sb.Append(";");
				sb.AppendLine();
			}

			if (RecordSnoringSounds)
			{
				sb.AppendLine("SetAudioOn");
			}

			if (RecordPressure)
			{
				if (MaskPressure)
				{
					sb.Append("SetStreamOn=");
					sb.Append(Strings.Label_MaskPressure);
					sb.Append(';');
					sb.Append(SignalType.Parse(Strings.Units_Physical_Pa, DataType.Float).ToString());
				}
				else
				{
					sb.Append("SetStreamOn=");
					sb.Append(Strings.Label_NasalPressure);
					sb.Append(';');
					sb.Append(SignalType.Parse(Strings.Units_Physical_Pa, DataType.Short).ToString());
				}
				sb.Append(';');
				sb.Append(200);
				sb.Append(';');
				sb.Append("BackGround=PatientData");
				sb.AppendLine();
			}

			if (EXG1Config.RecordEXG)
			{
				sb.Append(_exg1Config.ToString());
			}

			if (EXG2Config.RecordEXG)
			{
				sb.Append(_exg2Config.ToString());
			}

			if (OximeterConfiguration.RecordOximetry)
			{
				sb.Append(OximeterConfiguration.ToString());
			}

			if (recordingVersion > 1 && EtCO2Configuration.RecordEtCO2)
			{
				sb.Append(EtCO2Configuration.ToString());
			}

			// The LM configurations are appended last and are written regardless of the effective
			// version.
			if (LeftLMConfiguration.RecordLM)
			{
				sb.Append(LeftLMConfiguration.ToString());
			}

			if (RightLMConfiguration.RecordLM)
			{
				sb.Append(RightLMConfiguration.ToString());
			}

			return sb.ToString();
		}

		/// <summary>
		/// Returns null unless the first non-empty line begins with the header marker. AdvancedMode
		/// starts false here and becomes true only through a SetAdvancedModeOn line, unlike the
		/// constructor default of true. Numeric fields go through int.Parse, so non-numeric values
		/// throw out of this method.
		/// </summary>
		public static ASDBConfiguration FromString(string config, Version firmwareVersion)
		{
			var lines = config.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

			if (lines.Length > 0 && lines[0].StartsWith("Shh-I-Am-Advanced"))
			{
				var asConfig = new ASDBConfiguration(firmwareVersion);

				asConfig.AdvancedMode = false;
				foreach (var line in lines)
				{
					// Splitting on both '=' and ';' turns "SetBat=2" into ["SetBat","2"] and a
					// header line into its semicolon fields.
					var cmd = line.Split(new char[] { '=', ';' });
					if (cmd.Length > 0)
						SetParameter(cmd, asConfig);
				}

				return asConfig;
			}

			return null;
		}

		/// <summary>
		/// Dispatches on the first token only and ignores unknown tokens. Several tokens share one
		/// target. The flag cases only switch features on, except that the nasal entries set
		/// MaskPressure back to false, so a later pressure line overrides an earlier one.
		/// </summary>
		private static void SetParameter(string[] cmd, ASDBConfiguration config)
		{
			var sp = cmd[0];
			switch (sp)
			{
				case "Shh-I-Am-Advanced":
					SetHeaderParameter(cmd, config);
					break;
				case "SetRecordingDuration":
					SetRecordDuration(cmd, config);
					break;
				case "SetAdvancedModeOn":
					config.AdvancedMode = true;
					break;
				case "SetBat":
					SetBat(cmd, config);
					break;
				case "SetStreamOn":
					SetStream(cmd, config);
					break;
				case "X-Axis":
				case "Y-Axis":
				case "Z-Axis":
					config.RecordGravity = true;
					break;
				case "SetHead":
					config.RecordAbdomenBelt = true;
					break;
				case "Thorax":
					config.RecordThoraxBelt = true;
					break;
				case "SetPos":
					config.RecordSnoringEnvelope = true;
					break;
				case "SetArousalAllowed":
					config.AllowSoundPlayback = true;
					break;
				case "SetAudioOn":
					config.RecordSnoringSounds = true;
					break;
				case "MaskPressure":
					config.RecordPressure = true;
					config.MaskPressure = true;
					break;
				case "MaskPress":
					config.RecordPressure = true;
					config.MaskPressure = false;
					break;
				case "EXG1":
					EXGConfiguration.SetEXGConfiguration(cmd, config.EXG1Config);
					break;
				case "EXG2":
					EXGConfiguration.SetEXGConfiguration(cmd, config.EXG2Config);
					break;
				case "SetLMLOn":
				case "Abdom":
				case "Thora":
				case "EtCO2":
					LMConfiguration.ApplyConfigLine(cmd, config.LeftLMConfiguration);
					break;
				case "SetLMROn":
				case "PosHe":
				case "Heart":
				case "HeaEC":
					LMConfiguration.ApplyConfigLine(cmd, config.RightLMConfiguration);
					break;
				case "Spo2":
				case "LRate":
				case "Pulse":
					SpO2Configuration.ApplyArguments(cmd, config.OximeterConfiguration);
					break;
				case "SetEtCO2Config":
				case "SetHaEnv":
				case "SetRbEnv":
					EtCO2Configuration.SetEtCO2Configuration(cmd, config.EtCO2Configuration);
					break;
			}
		}

		private static void SetBat(string[] cmd, ASDBConfiguration config)
		{
			if (cmd.Length > 1)
			{
				config.Battery = (LorvitorDeviceConstants.BatteryType)int.Parse(cmd[1]);
			}
		}

		/// <summary>
		/// Reads only the label; the type, number and background tokens are ignored. Labels are
		/// compared with the same Strings values that ToString writes, so a stream line ToString
		/// produces maps back to the flag behind it.
		/// </summary>
		private static void SetStream(string[] cmd, ASDBConfiguration config)
		{
			if (cmd.Length < 2) return;
			var label = cmd[1];
			if (label == Strings.Label_XAxis || label == Strings.Label_YAxis || label == Strings.Label_ZAxis)
				config.RecordGravity = true;
			else if (label == Strings.Label_Abdomen)
				config.RecordAbdomenBelt = true;
			else if (label == Strings.Label_Thorax)
				config.RecordThoraxBelt = true;
			else if (label == Strings.Label_AudioVolume)
				config.RecordSnoringEnvelope = true;
			else if (label == Strings.Label_MaskPressure)
			{
				config.RecordPressure = true;
				config.MaskPressure = true;
			}
			else if (label == Strings.Label_NasalPressure)
			{
				config.RecordPressure = true;
				config.MaskPressure = false;
			}
		}

		/// <summary>
		/// Example: "Shh-I-Am-Advanced;2;h;T;3" sets Version 2 and Hash "h". It sets StartTime from
		/// T with NumberOfNights first set to 1, then to 3 from the fifth field; without that field
		/// the nights count stays 1.
		/// </summary>
		private static void SetHeaderParameter(string[] cmd, ASDBConfiguration config)
		{
			if (cmd.Length > 1) config.Version = int.Parse(cmd[1]);
			if (cmd.Length > 2) config.Hash = cmd[2];
			if (cmd.Length > 3 && cmd[3].Length > 0)
			{
				config.NumberOfNights = 1;
				config.StartTime = cmd[3].CompactISOAsDateTime();
			}
			if (cmd.Length > 4 && cmd[4].Length > 0) config.NumberOfNights = int.Parse(cmd[4]);
		}

		/// <summary>
		/// For example, "SetRecordingDuration=480" sets RecordingDuration to 480; a line without a
		/// value leaves it unchanged.
		/// </summary>
		private static void SetRecordDuration(string[] cmd, ASDBConfiguration config)
		{
			if (cmd.Length > 1) config.RecordingDuration = int.Parse(cmd[1]);
		}
		#endregion
	}
}
