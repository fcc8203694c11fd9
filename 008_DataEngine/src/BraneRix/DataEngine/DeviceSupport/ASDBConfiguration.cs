/*
 * Holds a device's recording setup and converts it to and from line-based text whose fields are
 * separated by semicolons. ToString writes a header line, then duration, mode, language and
 * battery lines, then one line per enabled signal, and the nested EXG, oximeter, EtCO2 and LM
 * settings append their own text. GetSignalTypes lists the matching signal type names. FromString
 * splits text into lines and passes each one to ReadConfiguration, which picks a handler by the
 * line's first field. Both output methods drop to format version 1, leaving out battery and EtCO2,
 * when the firmware passed to the constructor counts as legacy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.Constants;

namespace BraneRix.DataEngine.DeviceSupport
{
  /// <summary>
  /// [Serializable] makes every field part of binary serialization, so the nested configuration
  /// types must be serializable too.
  /// </summary>
  [Serializable]
  public class ASDBConfiguration
  {
    #region - Constructors -
    /// <summary>
    /// The firmware version is read only by LegacyFirmware.
    /// </summary>
    public ASDBConfiguration(Version firmwareVersion)
    {
      _firmwareVersion = firmwareVersion;
    }

    /// <summary>
    /// True when the firmware is older than 1.2.0.5000: 1.2.0.4999 counts as legacy and 1.2.0.5000
    /// does not. Any exception during the comparison is swallowed and reported as not legacy.
    /// </summary>
    private bool LegacyFirmware()
    {
      try
      {
        var version_1_2_0_5000 = new Version(1, 2, 0, 5000);
        return _firmwareVersion < version_1_2_0_5000;
      }
      catch 
      {
      }
      return false;
    }
    #endregion

    #region - Private Fields -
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
    private LMConfiguration _lmlConfig = new LMConfiguration(LMConfiguration.LMLocation.Left);
    private LMConfiguration _lmrConfig = new LMConfiguration(LMConfiguration.LMLocation.Right);
    private SpO2Configuration _oximeterConfiguration = new SpO2Configuration();
    private EtCO2Configuration _etCO2Configuration = new EtCO2Configuration();
    private EXGConfiguration _exg1Config = new EXGConfiguration(1);
    private EXGConfiguration _exg2Config = new EXGConfiguration(2);
    private LorvitorDeviceConstants.BatteryType _batteryType;
    /// <summary>
    /// Format version written into the header. It defaults to 2 and a parsed header overrides it,
    /// but output uses 1 instead whenever the firmware is legacy.
    /// </summary>
    private int _version = 2;
    private string _hashCode = string.Empty;
    /// <summary>
    /// Written out as the CLIENT_LANGUAGE value.
    /// </summary>
    private string _language = BraneRix.ComponentModel.Constants.Language.GetMainIdOf(BraneRix.ComponentModel.Constants.Language.LanguageType.English);
    /// <summary>
    /// DateTime.MinValue means no start time; in that case ToString leaves both the start time and
    /// the number of nights out of the header.
    /// </summary>
    private DateTime _startTime = DateTime.MinValue;
    private Version _firmwareVersion = null;
    /// <summary>
    /// New objects default to true, but FromString resets this to false and only an ADVANCED_MODE
    /// line turns it back on.
    /// </summary>
    private bool _advancedMode = true;
    #endregion

    #region - Public Properties -
    public string Language
    {
      get { return _language; }
      set { _language = value; }
    }

    public int Version
    {
      get { return _version; }
      set { _version = value; }
    }

    public string Hash
    {
      get { return _hashCode; }
      set { _hashCode = value; }
    }

    public LorvitorDeviceConstants.BatteryType Battery
    {
      get { return _batteryType; }
      set { _batteryType = value; }
    }

    public DateTime StartTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }

    public int RecordingDuration
    {
      get { return _recordingDuration; }
      set { _recordingDuration = value; }
    }

    public int NumberOfNights
    {
      get { return _numberOfNights; }
      set { _numberOfNights = value; }
    }

    public bool RecordPressure
    {
      get { return _recordPressure; }
      set { _recordPressure = value; }
    }

    public bool MaskPressure
    {
      get { return _maskPressure; }
      set { _maskPressure = value; }
    }

    public bool RecordGravity
    {
      get { return _recordGravity; }
      set { _recordGravity = value; }
    }

    public bool RecordAbdomenBelt
    {
      get { return _recordAbdomenBelt; }
      set { _recordAbdomenBelt = value; }
    }

    public bool RecordThoraxBelt
    {
      get { return _recordThoraxBelt; }
      set { _recordThoraxBelt = value; }
    }

    public bool RecordSnoringEnvelope
    {
      get { return _recordSnoringEnvelope; }
      set { _recordSnoringEnvelope = value; }
    }

    public bool RecordSnoringSounds
    {
      get { return _recordSnoringSounds; }
      set { _recordSnoringSounds = value; }
    }

    public bool AllowSoundPlayback
    {
      get { return _allowSoundPlayback; }
      set { _allowSoundPlayback = value; }
    }

    public LMConfiguration LeftLMConfiguration
    {
      get { return _lmlConfig; }
      set { _lmlConfig = value; }
    }

    public LMConfiguration RightLMConfiguration
    {
      get { return _lmrConfig; }
      set { _lmrConfig = value; }
    }

    public SpO2Configuration OximeterConfiguration
    {
      get { return _oximeterConfiguration; }
      set { _oximeterConfiguration = value; }
    }

    public EtCO2Configuration EtCO2Configuration
    {
      get { return _etCO2Configuration; }
      set { _etCO2Configuration = value; }
    }

    public EXGConfiguration EXG1Config
    {
      get { return _exg1Config; }
      set { _exg1Config = value; }
    }

    public EXGConfiguration EXG2Config
    {
      get { return _exg2Config; }
      set { _exg2Config = value; }
    }

    public bool AdvancedMode
    {
      get { return _advancedMode; }
      set { _advancedMode = value; }
    }
    #endregion

    #region - Public Methods -

    /// <summary>
    /// Lists signal types in the same order in which ToString writes the signal lines, using
    /// SignalType.Parse or a nested configuration's own list. Example: with only gravity and thorax
    /// enabled, the result is the three axis types followed by the thorax type.
    /// </summary>
    public string[] GetSignalTypes()
    {
      var types = new List<string>();

      // Works on a local copy so that the legacy downgrade does not change the stored Version.
      var version = _version;
      if (LegacyFirmware()) { version = 1; }

      if (RecordGravity)
      {
        types.Add(SignalType.Parse("XAXIS&GS", "GS").ToString());
        types.Add(SignalType.Parse("YAXIS&GS", "GS").ToString());
        types.Add(SignalType.Parse("ZAXIS&GS", "GS").ToString());
      }

      if (RecordAbdomenBelt) { types.Add(SignalType.Parse("ABDOMEN&VTH", "ABDOMEN&VTH").ToString()); }

      // Thorax uses the same first argument as the abdomen belt and differs only in the second.
      if (RecordThoraxBelt) { types.Add(SignalType.Parse("ABDOMEN&VTH", "THX").ToString()); }

      if (RecordSnoringEnvelope) { types.Add(SignalType.Parse("SNORE&LOUDNESS", "SNORE&LOUDNESS").ToString()); }

      if (RecordSnoringSounds) { types.Add(SignalTypes.Audio.ToString()); }

      // Exactly one pressure type is added, mask or flow, chosen by MaskPressure.
      if (RecordPressure)
      {
        if (MaskPressure) { types.Add(SignalType.Parse("MASKPRESSURE", "MASKPRESSURE").ToString()); }
        else { types.Add(SignalType.Parse("MASKPRESSURE", "FLOWPRESSURE").ToString()); }
      }

      if (EXG1Config.RecordEXG) { types.AddRange(_exg1Config.GetSignalTypes()); }

      if (EXG2Config.RecordEXG) { types.AddRange(_exg2Config.GetSignalTypes()); }

      if (OximeterConfiguration.RecordOximetry) { types.AddRange(_oximeterConfiguration.GetSignalTypes()); }

      // EtCO2 types are listed only for format version 2 and above, so with legacy firmware they
      // are left out even when RecordEtCO2 is set.
      if (version > 1)
      {
        if (EtCO2Configuration.RecordEtCO2)
          types.AddRange(_etCO2Configuration.GetSignalTypes());
      }

      return types.ToArray();
    } 


    /// <summary>
    /// Builds the configuration text. Header example: version 2, hash "h", a start time and 3
    /// nights give "AS_DEV_CONFIG;2;h;&lt;compact ISO time&gt;;3", and with no start time the line
    /// is just "AS_DEV_CONFIG;2;h". Nights are written only after a start time and only when
    /// greater than zero.
    /// </summary>
    public override string ToString()
    {
      StringBuilder builder = new StringBuilder();

      var version = _version;
      if (LegacyFirmware()) { version = 1; }

      builder.Append("AS_DEV_CONFIG;");

      builder.Append(version);

      builder.Append(';');
      builder.Append(_hashCode);

      if (_startTime > DateTime.MinValue)
      {
        builder.Append(';');
        builder.Append(_startTime.ToCompactISOString(false));
        if (_numberOfNights > 0)
        {
          builder.Append(';');
          builder.Append(_numberOfNights);
        }
      }
      builder.AppendLine();

      if (_recordingDuration != 0)
      {
        builder.Append("DAS_RECORDINGDURATION;");
        builder.Append(_recordingDuration.ToString());
      }
      // This line break is written even when the duration is 0, and the empty line it leaves is
      // dropped by FromString, which removes empty entries.
      builder.AppendLine();

      if (AdvancedMode)
      {
        builder.Append("ADVANCED_MODE");
        builder.AppendLine();
      }

      builder.AppendLine(string.Format("CLIENT_LANGUAGE;{0}", _language));

      // The battery type is written as its integer value, which ReadConfigurationBattery parses
      // back with int.Parse.
      if (version > 1)
        builder.AppendLine(string.Format("BATTERY;{0}", (int)_batteryType));

      // Each signal line is key;localized label;signal type;number;extra field. The key comes
      // first because ReadConfiguration chooses its handler by the first field alone.
      if (RecordGravity)
      {
        builder.Append("XAXIS&GS;");
        builder.Append(BraneRix.CommonStrings.Strings.Label_XAxis);
        builder.Append(';');
        builder.Append(SignalType.Parse("XAXIS&GS", "GS").ToString());
        builder.Append(';');
        builder.Append(10);
        builder.Append(";1");
        builder.AppendLine();

        builder.Append("YAXIS&GS;");
        builder.Append(BraneRix.CommonStrings.Strings.Label_YAxis);
        builder.Append(';');
        builder.Append(SignalType.Parse("YAXIS&GS", "GS").ToString());
        builder.Append(';');
        builder.Append(10);
        builder.Append(";1");
        builder.AppendLine();

        builder.Append("ZAXIS&GS;");
        builder.Append(BraneRix.CommonStrings.Strings.Label_ZAxis);
        builder.Append(';');
        builder.Append(SignalType.Parse("ZAXIS&GS", "GS").ToString());
        builder.Append(';');
        builder.Append(10);
        builder.Append(";1");
        builder.AppendLine();
      }

      if (RecordAbdomenBelt)
      {
        builder.Append("ABDOMEN&VTH;");
        builder.Append(BraneRix.CommonStrings.Strings.Label_Abdomen);
        builder.Append(';');
        builder.Append(SignalType.Parse("ABDOMEN&VTH", "ABDOMEN&VTH").ToString());
        builder.Append(';');
        builder.Append(20);
        builder.AppendLine(";0");
      }

      if (RecordThoraxBelt)
      {
        builder.Append("THX;");
        builder.Append(BraneRix.CommonStrings.Strings.Label_Thorax);
        builder.Append(';');
        builder.Append(SignalType.Parse("ABDOMEN&VTH", "THX").ToString());
        builder.Append(';');
        builder.Append(20);
        builder.AppendLine(";0");
      }

      if (RecordSnoringEnvelope)
      {
        builder.Append("SNORE&LOUDNESS;");
        builder.Append(BraneRix.CommonStrings.Strings.Label_AudioVolume);
        builder.Append(';');
        builder.Append(SignalType.Parse("SNORE&LOUDNESS", "SNORE&LOUDNESS").ToString());
        builder.Append(';');
        builder.Append(20);
        builder.Append(';');
        builder.AppendLine();
      }

      // The snoring sound line has no further fields; its key alone switches RecordSnoringSounds
      // on when the text is read back.
      if (RecordSnoringSounds)
      {
        builder.AppendLine("SNORE&SOUND");
      }

      // Both pressure variants use the MASKPRESSURE key and differ only in label and signal type.
      if (RecordPressure)
      {
        if (MaskPressure)
        {
          builder.Append("MASKPRESSURE;");
          builder.Append(BraneRix.CommonStrings.Strings.Label_MaskPressure);
          builder.Append(';');
          builder.Append(SignalType.Parse("MASKPRESSURE", "MASKPRESSURE").ToString());
        }
        else
        {
          builder.Append("MASKPRESSURE;");
          builder.Append(BraneRix.CommonStrings.Strings.Label_NasalPressure);
          builder.Append(';');
          builder.Append(SignalType.Parse("MASKPRESSURE", "FLOWPRESSURE").ToString());
        }
        builder.Append(';');
        builder.Append(200);
        builder.Append(';');
        builder.Append("0:100");
        builder.AppendLine();
      }

      // Each nested configuration's text is appended as returned, with no separator added here.
      if (EXG1Config.RecordEXG)
      {
        builder.Append(_exg1Config.ToString());
      }

      if (EXG2Config.RecordEXG)
      {
        builder.Append(_exg2Config.ToString());
      }

      if (OximeterConfiguration.RecordOximetry)
      {
        builder.Append(OximeterConfiguration.ToString());
      }

      if (version > 1)
      {
        if (EtCO2Configuration.RecordEtCO2)
        {
          builder.Append(EtCO2Configuration.ToString());
        }
      }

      // LM settings come last and are written whenever RecordLM is set, whatever the format
      // version.
      if (LeftLMConfiguration.RecordLM)
      {
        builder.Append(LeftLMConfiguration.ToString());
      }

      if (RightLMConfiguration.RecordLM)
      {
        builder.Append(RightLMConfiguration.ToString());
      }

      return builder.ToString();
    }

    /// <summary>
    /// Returns null when the first non-empty line does not start with AS_DEV_CONFIG, and config
    /// must not be null. Lines are split on both '\n' and '\r' with empty entries removed, so LF
    /// and CRLF text parse alike. Each line is cut on '=' and ';', so either one separates fields.
    /// An int.Parse failure in a header, battery or duration line propagates out as an exception.
    /// </summary>
    public static ASDBConfiguration FromString(string config, Version firmwareVersion)
    {
      var lines = config.Split(new char[2] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

      if ((lines.Length > 0) && (lines[0].StartsWith("AS_DEV_CONFIG")))
      {
        ASDBConfiguration result = new ASDBConfiguration(firmwareVersion);
        // Starts as false so that advanced mode comes only from text that holds an ADVANCED_MODE
        // line, unlike the constructor default of true.
        result.AdvancedMode = false;

        foreach (var line in lines)
        {
          var properties = line.Split(new char[2] { '=', ';' });
          if (properties.Length > 0)
            ReadConfiguration(properties, result);
        }

        return result;
      }

      return null;
    } 
    #endregion

    #region - Private Methods -

    /// <summary>
    /// Dispatches on the first field only and ignores unknown keys. The flags set directly here
    /// only become true, except that the two pressure keys overwrite MaskPressure, so when both
    /// appear the later line wins.
    /// </summary>
    private static void ReadConfiguration(string[] properties, ASDBConfiguration cnf)
    {
      switch (properties[0])
      {
        case "AS_DEV_CONFIG":
          ReadConfigurationHeader(properties, cnf);
          break;

        case "DATA_VERSION":
          ReadConfigurationRecordingDuration(properties, cnf);
          break;

        case "ADVANCED_MODE":
          cnf.AdvancedMode = true;
          break;

        case "BATTERY":
          ReadConfigurationBattery(properties, cnf);
          break;

        // Any single axis line turns on all three axes, because RecordGravity covers them
        // together.
        case "XAXIS&GS":
        case "YAXIS&GS":
        case "ZAXIS&GS":
          cnf.RecordGravity = true;
          break;

        case "ABDOMEN&VTH":
          cnf.RecordAbdomenBelt = true;
          break;

        case "THX":
          cnf.RecordThoraxBelt = true;
          break;

        case "SNORE&LOUDNESS":
          cnf.RecordSnoringEnvelope = true;
          break;

        // AllowSoundPlayback already defaults to true and ToString never writes this key, so for
        // objects built by FromString this case leaves the value as it was.
        case "PLAYBACK&SND":
          cnf.AllowSoundPlayback = true;
          break;

        case "SNORE&SOUND":
          cnf.RecordSnoringSounds = true;
          break;

        case "MASKPRESSURE":
          cnf.RecordPressure = true;
          cnf.MaskPressure = true;
          break;

        case "FLOWPRESSURE":
          cnf.RecordPressure = true;
          cnf.MaskPressure = false;
          break;

        case "EXG1":
          EXGConfiguration.ParseLegacyProperties(properties, cnf.EXG1Config);
          break;

        case "EXG2":
          EXGConfiguration.ParseLegacyProperties(properties, cnf.EXG2Config);
          break;

        // Every one of these key variants goes to the same left-side handler, which receives the
        // whole split line.
        case "LML":
        case "LML2":
        case "LML9":
        case "LML100":
        case "LML1001":
          LMConfiguration.ApplyConfigLine(properties, cnf.LeftLMConfiguration);
          break;

        case "LMR":
        case "LMR2":
        case "LMR9":
        case "LMR100":
        case "LMR1001":
          LMConfiguration.ApplyConfigLine(properties, cnf.RightLMConfiguration);
          break;

        case "SPO2":
        case "SPO2OME":
        case "OXI":
        case "OXIMETRY":
          SpO2Configuration.ParseLegacyProperties(properties, cnf.OximeterConfiguration);
          break;

        case "EtCO2":
          EtCO2Configuration.ParseLegacyProperties(properties, cnf.EtCO2Configuration);
          break;

        default:
          break;
      }
    }

    /// <summary>
    /// The integer is cast straight to BatteryType, so a number that matches no enum member is
    /// still stored as it is.
    /// </summary>
    private static void ReadConfigurationBattery(string[] properties, ASDBConfiguration cnf)
    {
      if (properties.Length > 1)
        cnf.Battery = (LorvitorDeviceConstants.BatteryType)int.Parse(properties[1]);
    }

    /// <summary>
    /// The fields are version, hash, start time and nights. A non-empty start time on its own sets
    /// nights to 1, and a non-empty fifth field then overrides that. Example:
    /// "AS_DEV_CONFIG;2;h;&lt;time&gt;" gives 1 night, and adding ";3" gives 3.
    /// </summary>
    private static void ReadConfigurationHeader(string[] properties, ASDBConfiguration cnf)
    {
      if (properties.Length > 1)
        cnf.Version = int.Parse(properties[1]);
      if (properties.Length > 2)
        cnf.Hash = properties[2];
      if ((properties.Length > 3) && (properties[3].Length > 0))
      {
        cnf.NumberOfNights = 1;
        cnf.StartTime = properties[3].CompactISOAsDateTime();
      }
      if ((properties.Length > 4) && (properties[4].Length > 0))
        cnf.NumberOfNights = int.Parse(properties[4]);
    }

    /// <summary>
    /// A line without a second field leaves the recording duration unchanged.
    /// </summary>
    private static void ReadConfigurationRecordingDuration(string[] properties, ASDBConfiguration cnf)
    {
      if (properties.Length > 1)
        cnf.RecordingDuration = int.Parse(properties[1]);

    }
    #endregion
  }

}
