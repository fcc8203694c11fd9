/*
 * Converts between a recording template and its line-based text form. ParseTemplate splits the
 * text into lines, splits each line on '=' and ';', and hands the token array to the base router's
 * Dispatch. Dispatch reaches the modifier handlers registered in the constructor, which fill
 * properties, schedules, files and references. HandleUnknownCommand turns other token arrays into
 * SPP or channel definitions. After all lines are read, impedance channels are folded into their
 * main channels. FormatTemplate writes the same keys back, so a key added to one direction needs a
 * matching entry in the other.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.IO.Ports;
using BraneRix.ComponentModel;
using BraneRix.Cryptography;
using BraneRix.DataEngine.DeviceSupport;

sealed class RecordingTemplateSerializer : CommandRouter
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public RecordingTemplateSerializer()
    {
        // Register all supported modifiers.
        RegisterHandler(StringTable.GetString(-1347877637), GenerateModConvBatteryType);
        // Each key maps to a static handler that receives the split line with the key at index 0.
        // Both reference keys share one handler, which keeps the key as the reference name.
        RegisterHandler(StringTable.GetString(-1347865526), GenerateModConvExternalPower);
        RegisterHandler(StringTable.GetString(-1347867567), GenerateModConvChirping);
        RegisterHandler(StringTable.GetString(-1347864191), GenerateModConvForwardSignals);
        RegisterHandler(StringTable.GetString(-1347867575), GenerateModConvForValues);
        RegisterHandler(StringTable.GetString(-1347865554), GenerateModConvUserInterface);
        RegisterHandler(StringTable.GetString(-1347867591), GenerateModConvTemplateID);
        RegisterHandler(StringTable.GetString(-1347867606), GenerateModConvStudyType);
        RegisterHandler(StringTable.GetString(-1347867622), GenerateModConvRecordingID);
        RegisterHandler(StringTable.GetString(-1347865878), GenerateModConvDeviceAddress);
        RegisterHandler(StringTable.GetString(-1347876520), GenerateModConvTransmitDelay);
        RegisterHandler(StringTable.GetString(-1347871033), GenerateModConvImpedanceMode);
        RegisterHandler(StringTable.GetString(-1347867636), GenerateModConvReference);
        RegisterHandler(StringTable.GetString(-1347867393), GenerateModConvReference);
    }

    /// <summary>
    /// Returns null for text with no non-empty lines, or when no channel was parsed. A null string
    /// throws on Split.
    /// </summary>
    public override RecordingTemplate ParseTemplate(string s)
    {
        // Splitting on both '\n' and '\r' and dropping empty entries handles LF and CRLF endings
        // alike.
        string[] tokens = s.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

        if(tokens.Length > 0)
        {
            RecordingTemplate template = new RecordingTemplate();

            // Some defaults that we can hard-code in.
            template.Properties[StringTable.GetString(-1347865554)] = StringTable.GetString(-1347865598);
            // These defaults are set before any line is read, so a matching line in the text
            // overrides them.
            template.Properties[StringTable.GetString(-1347865526)] = StringTable.GetString(-1347865568);
            
            // The tokens are <key>=<value> and we will simply pass them off to the parse code.
            foreach (string t in tokens)
            {
                char[] split_chars = new char[] { '=', ';' };
                // Both separators give a flat array. For example, "K=a;b" becomes ["K", "a", "b"],
                // so handlers read values from index 1 on.
                string[] z = t.Split(split_chars);
                if (z.Length > 0)
                {
                    Dispatch(z, template);
                }
            }

            // Any impedance channels must be associated with the appropriate main channel.
            ValidateImpedanceChannels(template);

            if(template.Channels.Count > 0)
                return template;
        }

        return null;
    }

    /// <summary>
    /// Generate a simple template string from the template object.
    /// </summary>
    /// <param name="r">The recording template to convert into a valid template string.</param>
    /// <returns>An encoded template string.</returns>
    public override string FormatTemplate(RecordingTemplate r)
    {
        StringBuilder sb = new StringBuilder();

            PropertyBag prop = r.Properties;
            // The version line always comes first. The next six lines are always written, using
            // string-table defaults when a property is missing.
            sb.AppendLine(("Version=3.0.0.0"));
            sb.AppendLine(FormatLine(StringTable.GetString(-1347865878), prop.GetString(StringTable.GetString(-1347865878), StringTable.GetString(-1347867454))));
            sb.AppendLine(FormatLine(StringTable.GetString(-1347877637), prop.GetString(StringTable.GetString(-1347877637), StringTable.GetString(-1347864338))));
            sb.AppendLine(FormatLine(StringTable.GetString(-1347867622), r.RecordingID));
            sb.AppendLine(FormatLine(StringTable.GetString(-1347867591), r.TemplateID));
            sb.AppendLine(FormatLine(StringTable.GetString(-1347865554), prop.GetString(StringTable.GetString(-1347865554), StringTable.GetString(-1347865598))));
            sb.AppendLine(FormatLine(StringTable.GetString(-1347865526), prop.GetString(StringTable.GetString(-1347865526), StringTable.GetString(-1347865568))));
            if (prop.ValueExists(StringTable.GetString(-1347867445), typeof(string)))
                sb.AppendLine(FormatLine(StringTable.GetString(-1347867461), prop.GetString(StringTable.GetString(-1347867445), string.Empty)));
            if (!string.IsNullOrEmpty(r.StudyType))
                sb.AppendLine(FormatLine(StringTable.GetString(-1347867606), r.StudyType));
            if (r.Schedules.Count > 0)
                sb.AppendLine(FormatLine(StringTable.GetString(-1347867575), GenerateScheduleForwardString(r)));
            // Chirping is written as the bare key with no value. On parsing, its handler only
            // needs the key to set the flag.
            if (prop.GetBool(StringTable.GetString(-1347867567), false))
                sb.AppendLine(StringTable.GetString(-1347867567));
            foreach (ChannelTemplate c in r.Channels)
            {
                // A channel with ImpedanceCheck set gets an extra impedance line.
                // ValidateImpedanceChannels folds that line back into the flag when parsing.
                LorvitorDeviceUtilities.AppendChannelTemplateV3(sb, c);
                if (c.ImpedanceCheck)
                    LorvitorDeviceUtilities.AppendChannelImpedance(sb, c);
            }

            if (r.References.Count > 0)
            {
                foreach (ReferenceTemplate rt in r.References)
                {
                    LorvitorDeviceUtilities.AppendReference(rt, sb);
                }
            }
            else
                LorvitorDeviceUtilities.AppendReference(ReferenceTemplate.DefaultExGReference, sb);

            int i = 1;
            foreach (SPPTemplate sp in r.SPPChannels)
            {
                // SPP names are renumbered from 1 in list order, which also renames the template's
                // SPPTemplate objects.
                sp.Name = string.Format(StringTable.GetString(-1347864172), i);
                LorvitorDeviceUtilities.AppendSppTemplate(sb, sp);
                i++;
            }

            if (r.Files.Count > 0)
            {
                foreach (FileTemplate f in r.Files)
                {
                    LorvitorDeviceUtilities.AppendFileForward(sb, f);
                }
            }
        return sb.ToString();
    }


    /// <summary>
    /// Writes each schedule as "start:seconds" joined with ';'. The start is left out when it is
    /// DateTime.MinValue, and the duration only when it is positive. For example, a start-only
    /// schedule followed by a 90-second schedule with no start gives "S;:90", where S is the
    /// compact start. TrimEnd then drops the trailing separators.
    /// </summary>
    private string GenerateScheduleForwardString(RecordingTemplate r)
    {
        if (r.Schedules.Count == 0)
            return string.Empty;

        StringBuilder sb = new StringBuilder();
        foreach (ScheduleTemplate s in r.Schedules)
        {
            if (s.Start != DateTime.MinValue)
                sb.Append(s.Start.ToCompactISOString(false));
            TimeSpan duration = s.Duration;
            if (duration.TotalSeconds > 0)
            {
                sb.Append(':');
                sb.Append(s.Duration.TotalSeconds.ToString("0"));
            }
            sb.Append(';');
        }
        return sb.ToString().TrimEnd(';');
    }

    private static string FormatLine(string t, string v)
    {
        // A null value formats as "key=".
        return string.Format("{0}={1}", t, v);
    }

    /// <summary>
    /// Token arrays whose first field starts with the string-table prefix are parsed as legacy SPP
    /// definitions. Every other array is parsed as a channel definition. An empty array is ignored.
    /// </summary>
    public override void HandleUnknownCommand(string[] s, RecordingTemplate t)
    {
        if (s.Length <= 0)
            return;

        if (s[0].StartsWith(StringTable.GetString(-1347867496)))
            ParseLegacySPPString(s, t);
        else
            ParseForwardSignalString(s, t);
    }

    private static void ValidateImpedanceChannels(RecordingTemplate template)
    {
        // The matches are copied to a list first because the loop removes them from Channels.
        List<ChannelTemplate> impedanceTemplates = template.Channels.Where(c => IsImpedanceChannel(c)).ToList();
        foreach (var impedanceTemplate in impedanceTemplates)
        {
            // Every impedance channel is removed, whether or not a main channel is found. A name
            // of four characters or fewer is just dropped.
            template.Channels.Remove(impedanceTemplate);
            if (impedanceTemplate.Name.Length > 4)
            {
                // The first four characters are cut off, and the rest must name an existing
                // channel. For example, a six-character name looks up its last two characters.
                string origName = impedanceTemplate.Name.Substring(4);
                ChannelTemplate origTemplate = template.Channels.FindByName(origName);
                if (origTemplate != null)
                    origTemplate.ImpedanceCheck = true;
            }
        }
    }

    private static void ParseForwardSignalString(string[] s, RecordingTemplate t)
    {
        // Needs at least five fields: name, label, signal type, sampling rate and unit. Shorter
        // arrays add nothing.
        if (s.Length <= 4) return;

        try
        {
            ChannelTemplate c = new ChannelTemplate();
            c.Name = s[0];
            c.Label = s[1];
            c.Type = SignalType.Parse(s[2]);
            // A channel counts as bipolar unless its name starts with the string-table prefix.
            c.IsBipolar = !c.Name.StartsWith(StringTable.GetString(-1347878358));
            // A non-numeric rate throws here, and the catch drops the whole channel.
            c.SamplingRate = int.Parse(s[3]);
            c.Unit = s[4];
            if (s.Length > 5)
                c.IsDC = s[5] == "T";

            // External power needs both a source type and a value, fields 7 and 8. A source of
            // None or unreadable text leaves the channel's power settings unset.
            if (s.Length > 7)
            {
                SensorPowerSourceType e = SensorPowerSourceType.None;
                Enum.TryParse<SensorPowerSourceType>(s[6], out e);
                if (e != SensorPowerSourceType.None)
                {
                    // The value starts at 1 before TryParseInvariant reads field 8.
                    double v = 1;

                    Utilities.TryParseInvariant(s[7], ref v);
                    c.ExternalPowerType = e;
                    c.ExternalPowerValue = v;
                }
            }
            t.Channels.Add(c);
        }
        catch { }
    }

    static void ParseLegacySPPString(string[] s, RecordingTemplate t)
    {
        // The legacy SPP form needs at least eleven fields, from name through the pull-data
        // acknowledgement. A twelfth field, the pull rate, is optional.
        if (s.Length <= 10) return;

        try
        {
            SPPTemplate sp = new SPPTemplate();
            sp.Name = s[0];
            sp.DeviceID = s[1];
            sp.BluetoothID = s[2];
            sp.PinNumber = s[3];
            SPPTemplate.TimeStamping ts;
            if (!Enum.TryParse<SPPTemplate.TimeStamping>(s[4], out ts))
                ts = SPPTemplate.TimeStamping.PreferChannelTimestamp;

            sp.TimeStamp = ts;
            sp.StartCommand = s[5];
            sp.StartCommandAck = s[6];
            sp.StopCommand = s[7];
            sp.StopCommandAck = s[8];
            sp.PullDataCommand = s[9];
            sp.PullDataCommandAck = s[10];
            // A missing or non-numeric rate becomes -1.
            sp.PullDataCommandRate = s.Length > 11 ? ParsePortValue(s[11], -1) : -1;

            t.SPPChannels.Add(sp);
        }
        catch { }
    }

    static int ParsePortValue(string s, int defaultValue)
    {
        int v = defaultValue;
        // The explicit return is needed because int.TryParse sets v to 0 on failure, which would
        // overwrite the default.
        if (!int.TryParse(s, out v))
            return defaultValue;

        return v;
    }

    static Parity ParsePortParity(string s)
    {
        Parity p;
        // Unreadable parity text gives Parity.None.
        if (!Enum.TryParse<Parity>(s, out p))
            return Parity.None;

        return p;
    }

    static SPPTemplate.FlowControl ParsePortFlowControl(string s)
    {
        SPPTemplate.FlowControl f;
        // Unreadable flow-control text gives FlowControl.None.
        if (!Enum.TryParse<SPPTemplate.FlowControl>(s, out f))
            return SPPTemplate.FlowControl.None;

        return f;
    }

    /// <summary>
    /// Maps 0 to None and 2 to Two. Every other number, including 1, gives One.
    /// </summary>
    static StopBits ParsePortStopBits(int v)
    {
        if (v == 0)
            return StopBits.None;
        if (v == 2)
            return StopBits.Two;
        return StopBits.One;
    }

    #region Modifiers
    static void GenerateModConvBatteryType(string[] s, RecordingTemplate t)
    {
        if (s.Length > 1)
        {
            LorvitorDeviceConstants.BatteryType tt;
            // Unreadable battery text is stored as Alkaline. Either way the enum name is stored,
            // not the raw text.
            if (!Enum.TryParse(s[1], out tt))
                tt = LorvitorDeviceConstants.BatteryType.Alkaline;

            t.Properties[StringTable.GetString(-1347877637)] = tt.ToString();
        }
    }

    static void GenerateModConvExternalPower(string[] s, RecordingTemplate t)
    {
        if (s.Length > 1)
        {
            // The value is stored as given, with no check.
            t.Properties[StringTable.GetString(-1347865526)] = s[1];
        }
    }

    static void GenerateModConvChirping(string[] s, RecordingTemplate t)
    {
        // The key alone is enough to set the flag to true. Any value after it is ignored.
        if (s.Length > 0)
            t.Properties[StringTable.GetString(-1347867567)] = true;
    }

    static void GenerateModConvDeviceAddress(string[] s, RecordingTemplate t)
    {
        if (s.Length > 1)
        {
            t.Properties[StringTable.GetString(-1347865878)] = s[1];
        }
    }

    static void GenerateModConvForwardSignals(string[] s, RecordingTemplate t)
    {
        if (s.Length <= 1) return;

        FileTemplate f;

        // Field 1 is the FTP path. Field 2, when present, is the email address; otherwise the path
        // fills both.
        string ftpPath = s[1];
        string emailAddress = string.Empty;
        if (s.Length > 2)
            emailAddress = s[2];
        else
            emailAddress = ftpPath;


        // The constructor takes the email address first and the path second.
        f = new FileTemplate(emailAddress, ftpPath);
        t.Files.Add(f);
    }

    static void GenerateModConvForValues(string[] s, RecordingTemplate t)
    {
        // Each field after the key is one schedule, in FormatTemplate's "start:seconds" form.
        if (s.Length <= 1) return;

        for (int i = 1; i < s.Length; i++)
        {
            try
            {
                string sch = s[i];
                string[] tokens = sch.Split(':');

                DateTime start = DateTime.MinValue;
                // Missing parts default to DateTime.MinValue and -1 seconds. For example, ":90"
                // gives no start and 90 seconds, while "S" gives start S and -1 seconds.
                TimeSpan duration = TimeSpan.FromSeconds(-1);

                if (tokens.Length > 0 && !string.IsNullOrEmpty(tokens[0]))
                    start = tokens[0].CompactISOAsDateTime();

                if (tokens.Length > 1 && !string.IsNullOrEmpty(tokens[1]))
                {
                    int seconds;
                    if (!int.TryParse(tokens[1], out seconds))
                        seconds = -1;

                    // A non-numeric duration also becomes -1 seconds.
                    duration = TimeSpan.FromSeconds(seconds);
                }

                // A schedule that throws while parsing is skipped. The remaining fields are still
                // read.
                t.Schedules.Add(start, duration);
            }
            catch { }
        }
    }

    static void GenerateModConvImpedanceMode(string[] s, RecordingTemplate t)
    {
        if (s.Length <= 1) return;

        // The raw text is stored, with no parsing.
        t.Properties[StringTable.GetString(-1347871033)] = s[1];
    }

    static void GenerateModConvUserInterface(string[] s, RecordingTemplate t)
    {
        if (s.Length > 1)
        {
            LorvitorDeviceConstants.DeviceUserInterface ui;
            // Unreadable UI text is stored as Standard.
            if (!Enum.TryParse<LorvitorDeviceConstants.DeviceUserInterface>(s[1], out ui))
                ui = LorvitorDeviceConstants.DeviceUserInterface.Standard;

            t.Properties[StringTable.GetString(-1347865554)] = ui.ToString();
        }
    }

    static void GenerateModConvRecordingID(string[] s, RecordingTemplate t)
    {
        if (s.Length > 1)
        {
            // Field 1 is taken as the recording ID as written. The template ID and study type
            // handlers below work the same way.
            t.RecordingID = s[1];
        }
    }

    static void GenerateModConvTemplateID(string[] s, RecordingTemplate t)
    {
        if (s.Length > 1)
        {
            t.TemplateID = s[1];
        }
    }

    static void GenerateModConvStudyType(string[] s, RecordingTemplate t)
    {
        if (s.Length > 1)
        {
            t.StudyType = s[1];
        }
    }

    static void GenerateModConvTransmitDelay(string[] s, RecordingTemplate t)
    {
        if (s.Length > 1)
        {
            int q = 3;
            int.TryParse(s[1], out q);
            // The delay is stored as an int, not as text.
            t.Properties[StringTable.GetString(-1347876520)] = q;
        }
    }

    static void GenerateModConvReference(string[] s, RecordingTemplate t)
    {
        // Needs at least one field after the key. Index 0 becomes the reference name, so the two
        // registered keys give differently named references.
        if (s.Length > 1)
        {
            ReferenceTemplate rt = new ReferenceTemplate();
            rt.Name = s[0];
            // Each remaining field is added to the reference in order.
            for(int i=1; i<s.Length; i++)
            rt.Add(s[i]);

            t.References.Add(rt);
        }
    }


    #endregion

    static bool IsImpedanceChannel(ChannelTemplate c)
    {
        // The name is lowercased before the prefix test, so the channel name's case does not
        // affect matching.
        return c.Name.ToLower().StartsWith(StringTable.GetString(-1347877207));
    }
}
