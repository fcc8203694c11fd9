/*
 * Converts between a line-based device recording template text and a RecordingTemplate object.
 * ParseTemplate splits the text into lines and each line into fields, then hands the fields to
 * Dispatch on the base router, against which the constructor registered one handler per key.
 * HandleUnknownCommand builds channels and SPP templates from lines of five or more fields.
 * FormatTemplate writes text back: a header, property lines, a fixed device channel list, lines
 * for recognised SPP devices and one line per file. The two added-flags are per-parse state that
 * ParseTemplate resets.
 */
using System;
using System.IO;
using System.Text;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;

internal sealed class RecordingTemplateParser : CommandRouter
{
    /// <summary>
    /// Set once an oximeter SPP template exists in the current parse, so the several oximeter
    /// channel lines yield only one SPP entry.
    /// </summary>
    private bool oximeterAdded;
    private bool capnographAdded;

    public RecordingTemplateParser()
    {
        // The mode, audio and file keys are the same string-table entries that BuildPropertyLines
        // and FormatTemplate emit at the start of their lines, so those lines can be read back.
        RegisterHandler(StringTable.GetString(-1347877869), new CommandHandler(ParseHeader));
        RegisterHandler(StringTable.GetString(-1347865878), new CommandHandler(ParseTextProperty));
        RegisterHandler(StringTable.GetString(-1347876073), new CommandHandler(ParseModeFlag));
        RegisterHandler(StringTable.GetString(-1347877808), new CommandHandler(ParseAudio));
        RegisterHandler(StringTable.GetString(-1347877885), new CommandHandler(ParseDuration));
        RegisterHandler(StringTable.GetString(-1347867507), new CommandHandler(ParseName));
        RegisterHandler(StringTable.GetString(-1347877637), new CommandHandler(ParseBatteryType));
        RegisterHandler(StringTable.GetString(-1347864191), new CommandHandler(ParseFile));
    }

    public override RecordingTemplate ParseTemplate(string text)
    {
        // Splitting on both '\r' and '\n' with StringSplitOptions.None turns each CRLF into an
        // extra empty entry; every entry, empty or not, still reaches Dispatch, because
        // String.Split always returns at least one element.
        string[] lines = text.Split(new char[] { '\n', '\r' }, StringSplitOptions.None);
        oximeterAdded = false;
        capnographAdded = false;
        if (lines.Length > 0)
        {
            // These defaults hold unless a handler overwrites them: the name stays AsOnDevice
            // without a name line, and the mode property keeps this value without the mode-flag
            // line.
            RecordingTemplate template = new RecordingTemplate();
            template.Name = Strings.AsOnDevice;
            template.Properties[StringTable.GetString(-1347876520)] = GetFormatVersion();
            template.Properties[StringTable.GetString(-1347865554)] = StringTable.GetString(-1347867291);
            foreach (string line in lines)
            {
                // '=' and ';' both separate fields, so "key=a;b;c" becomes [key, a, b, c]; a value
                // that itself contains either character is cut into further fields.
                string[] parts = line.Split(new char[] { '=', ';' });
                if (parts.Length > 0)
                {
                    Dispatch(parts, template);
                }
            }
            // Text that yields no channels returns null, including text whose channel lines all
            // turned into SPP templates.
            if (template.Channels.Count > 0)
            {
                return template;
            }
        }
        return null;
    }

    public override string FormatTemplate(RecordingTemplate template)
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendLine(FormatHeader(template));
        builder.AppendLine(BuildPropertyLines(template));
        // The channel lines come from the device's fixed list, not from template.Channels: indices
        // 21 to 26, six channels, each adjusted and then summarised.
        ChannelTemplate[] channels = LorvitorPSGDeviceUtilities.AvailableChannels();
        for (int i = 21; i < 27; i++)
        {
            ChannelTemplate channel = channels[i];
            // Abdomen belt, thorax belt and audio volume channels are written with a sampling rate
            // of 20.
            if (channel.Type.CompareTo(SignalTypes.AbdomenBeltAC) == 0)
            {
                channel.SamplingRate = 20d;
            }
            else if (channel.Type.CompareTo(SignalTypes.ThoraxBeltAC) == 0)
            {
                channel.SamplingRate = 20d;
            }
            else if (channel.Type.CompareTo(SignalTypes.AudioVolume) == 0)
            {
                channel.SamplingRate = 20d;
            }
            channel.Name = channel.Name.Replace(StringTable.GetString(-1347867309), StringTable.GetString(-1347867322));
            if (channel.Name == StringTable.GetString(-1347863722))
            {
                channel.Name = StringTable.GetString(-1347877714);
            }
            LorvitorDeviceUtilities.AppendChannelSummary(builder, channels[i]);
        }
        // This line starts with the same string-table entry that HandleUnknownCommand treats as
        // the cue to add available channels 0 to 16 and 27 to 28, so those fixed channels return
        // on parse.
        LorvitorDeviceUtilities.AppendChannelSummary(builder, LorvitorPSGDeviceUtilities.CreateBipolarTemplate(StringTable.GetString(-1347877545), SignalType.Parse(StringTable.GetString(-1347865387)), StringTable.GetString(-1347865387), -1, false, false));
        // Only two oximeter device IDs and one capnograph ID produce lines; SPP templates with any
        // other ID are left out of the text.
        foreach (SPPTemplate spp in template.SPPChannels)
        {
            if (spp.DeviceID == StringTable.GetString(-1347876479) || spp.DeviceID == StringTable.GetString(-1347876298))
            {
                AppendOximeterChannels(builder, spp.PinNumber);
            }
            else if (spp.DeviceID == StringTable.GetString(-1347876266))
            {
                AppendCapnographChannels(builder, spp.PinNumber);
            }
        }
        foreach (FileTemplate file in template.Files)
        {
            // The first field is the key that ParseFile is registered under.
            builder.AppendLine(string.Format(StringTable.GetString(-1347867339), StringTable.GetString(-1347864191), file.DeviceFileName, file.FileName));
        }
        return builder.ToString();
    }

    private void AppendOximeterChannels(StringBuilder builder, string pinNumber)
    {
        builder.AppendLine(string.Format(StringTable.GetString(-1347865895), Strings.Label_SpO2, pinNumber));
        builder.AppendLine(string.Format(StringTable.GetString(-1347865948), Strings.Label_SpO2BB, pinNumber));
        builder.AppendLine(string.Format(StringTable.GetString(-1347865743), Strings.Label_Pulse, pinNumber));
        builder.AppendLine(string.Format(StringTable.GetString(-1347865792), Strings.Label_Pleth, pinNumber));
    }

    private void AppendCapnographChannels(StringBuilder builder, string pinNumber)
    {
        builder.AppendLine(string.Format(StringTable.GetString(-1347865794), Strings.Label_EtCO2, pinNumber));
        builder.AppendLine(string.Format(StringTable.GetString(-1347865847), Strings.Label_RespRate, pinNumber));
        builder.AppendLine(string.Format(StringTable.GetString(-1347865642), Strings.Label_CO2Waveform, pinNumber));
    }

    /// <summary>
    /// The same value goes into the parsed template's version property and into the formatted
    /// header.
    /// </summary>
    protected int GetFormatVersion()
    {
        return 2;
    }

    private void ParseHeader(string[] parts, RecordingTemplate template)
    {
        // parts[0] is the key and parts[1] is not read; the recording ID is the third field.
        if (parts.Length > 2)
        {
            template.RecordingID = parts[2];
        }
        if (parts.Length > 3)
        {
            DateTime start = StringExtensions.CompactISOAsDateTime(parts[3]);
            // Start and sequence are stored only when the fourth field parses to a date other than
            // DateTime.MinValue.
            if (start != DateTime.MinValue)
            {
                int sequence = 1;
                template.Properties[StringTable.GetString(-1347865689)] = start;
                if (parts.Length > 4)
                {
                    // When a fifth field exists but is not an integer, TryParse sets sequence to
                    // 0, so the default 1 applies only when the field is absent.
                    int.TryParse(parts[4], out sequence);
                }
                template.Properties[StringTable.GetString(-1347865701)] = sequence;
            }
        }
    }

    private void ParseDuration(string[] parts, RecordingTemplate template)
    {
        if (parts.Length > 1)
        {
            // Non-numeric text makes TryParse set 0, and zero or negative values are ignored;
            // "600" is stored as a 10-minute TimeSpan.
            int seconds = -1;
            int.TryParse(parts[1], out seconds);
            if (seconds > 0)
            {
                template.Properties[StringTable.GetString(-1347872070)] = TimeSpan.FromSeconds((double)seconds);
            }
        }
    }

    private void ParseName(string[] parts, RecordingTemplate template)
    {
        if (parts.Length > 1)
        {
            template.Name = parts[1];
            // Set only when a name line carries a value.
            template.IsFromDevice = true;
        }
    }

    private void ParseTextProperty(string[] parts, RecordingTemplate template)
    {
        if (parts.Length > 1)
        {
            template.Properties[StringTable.GetString(-1347865878)] = parts[1];
        }
    }

    private void ParseModeFlag(string[] parts, RecordingTemplate template)
    {
        // The fields are ignored; the line's presence alone switches the mode property from the
        // ParseTemplate default to the flagged value, which BuildPropertyLines writes back as this
        // same line.
        template.Properties[StringTable.GetString(-1347865554)] = StringTable.GetString(-1347865598);
    }

    private void ParseAudio(string[] parts, RecordingTemplate template)
    {
        // Each audio line adds another audio channel; BuildPropertyLines writes the audio line
        // once when any audio channel exists.
        template.Channels.Add(LorvitorDeviceUtilities.GetAudioChannel());
    }

    private void ParseBatteryType(string[] parts, RecordingTemplate template)
    {
        // -1 survives only when there is no value field; a non-numeric value makes TryParse set 0,
        // which passes the check below and is stored.
        int batteryType = -1;
        if (parts.Length > 1)
        {
            int.TryParse(parts[1], out batteryType);
        }
        if (batteryType >= 0)
        {
            // Stored as the string from GetBatteryTypeString; BuildPropertyLines maps it back to a
            // numeric code.
            template.Properties[StringTable.GetString(-1347877637)] = LorvitorDeviceUtilities.GetBatteryTypeString(batteryType);
        }
    }

    public override void HandleUnknownCommand(string[] parts, RecordingTemplate template)
    {
        // Channel lines need at least five fields: name, label, signal type, sampling rate and
        // unit.
        if (parts.Length > 4)
        {
            bool addChannel = true;
            // The bipolar key expands into 19 predefined channels, indices 0 to 16 and 27 to 28,
            // and the rest of the line is ignored.
            if (parts[0] == StringTable.GetString(-1347877545))
            {
                ChannelTemplate[] available = LorvitorPSGDeviceUtilities.AvailableChannels();
                for (int p = 0; p < 17; p++)
                {
                    template.Channels.Add(available[p]);
                }
                for (int q = 27; q < 29; q++)
                {
                    template.Channels.Add(available[q]);
                }
                return;
            }
            ChannelTemplate channel = new ChannelTemplate();
            channel.Name = parts[0];
            channel.Label = parts[1];
            channel.Type = SignalType.Parse(parts[2]);
            double samplingRate = 1d;
            // Parsed with the current culture; non-numeric text leaves 0 rather than the default
            // 1.
            double.TryParse(parts[3], out samplingRate);
            channel.SamplingRate = samplingRate;
            channel.Unit = parts[4];
            if (parts.Length > 5)
            {
                // A sixth field is either the respiratory marker or else a pin number; pin lines
                // never become ordinary channels.
                if (parts[5] == StringTable.GetString(-1347878380))
                {
                    channel.IsRespiratory = true;
                }
                else
                {
                    if (!oximeterAdded)
                    {
                        // The first of four oximeter channel names seen creates one oximeter SPP
                        // template with pin size 6, with pin and serial both taken from the sixth
                        // field; later oximeter lines only suppress their channel.
                        if (channel.Name == StringTable.GetString(-1347877423) || channel.Name == StringTable.GetString(-1347877412) || channel.Name == StringTable.GetString(-1347877432) || channel.Name == StringTable.GetString(-1347864101))
                        {
                            SPPTemplate oximeter = new SPPTemplate();
                            oximeter.Name = StringTable.GetString(-1347867353);
                            oximeter.DeviceID = StringTable.GetString(-1347876479);
                            oximeter.PinNumber = parts[5];
                            oximeter.PinSize = 6;
                            oximeter.DeviceSerial = parts[5];
                            template.SPPChannels.Add(oximeter);
                            oximeterAdded = true;
                        }
                    }
                    if (!capnographAdded)
                    {
                        // Same scheme for three capnograph names with pin size 9; a pin line that
                        // matches neither group is dropped entirely.
                        if (channel.Name == StringTable.GetString(-1347877452) || channel.Name == StringTable.GetString(-1347877469) || channel.Name == StringTable.GetString(-1347877486))
                        {
                            SPPTemplate capnograph = new SPPTemplate();
                            capnograph.Name = StringTable.GetString(-1347867374);
                            capnograph.DeviceID = StringTable.GetString(-1347876266);
                            capnograph.PinNumber = parts[5];
                            capnograph.PinSize = 9;
                            capnograph.DeviceSerial = parts[5];
                            template.SPPChannels.Add(capnograph);
                            capnographAdded = true;
                        }
                    }
                    addChannel = false;
                }
            }
            if (addChannel)
            {
                template.Channels.Add(channel);
            }
        }
    }

    private string FormatHeader(RecordingTemplate template)
    {
        // The header is a string-table prefix, the format version, then the ';'-separated
        // recording ID, start and sequence; start and sequence are only considered when the start
        // property holds a DateTime.
        StringBuilder builder = new StringBuilder(StringTable.GetString(-1347876019));
        builder.Append(GetFormatVersion().ToString());
        builder.Append(';');
        builder.Append(template.RecordingID);
        if (template.Properties.ValueExists(StringTable.GetString(-1347865689), typeof(DateTime)))
        {
            DateTime start = (DateTime)template.Properties[StringTable.GetString(-1347865689)];
            if (start != DateTime.MinValue)
            {
                builder.Append(';');
                builder.Append(DateTimeExtensions.ToCompactISOString(start, false));
            }
            if (template.Properties.ValueExists(StringTable.GetString(-1347865701), typeof(int)))
            {
                int sequence = (int)template.Properties[StringTable.GetString(-1347865701)];
                builder.Append(';');
                builder.Append(sequence.ToString());
            }
        }
        return builder.ToString();
    }

    private void ParseFile(string[] parts, RecordingTemplate template)
    {
        if (parts.Length > 1)
        {
            // With the default empty folder, Path.Combine returns the bare file name.
            string folder = PropertyBagExtensions.GetString(template.Properties, StringTable.GetString(-1347867518), string.Empty);
            string path = Path.Combine(folder, parts[1]);
            template.Files.Add(new FileTemplate(path, parts[1]));
        }
    }

    /// <summary>
    /// Each property line ends with its own newline, so FormatTemplate's AppendLine adds one empty
    /// line after this block.
    /// </summary>
    protected string BuildPropertyLines(RecordingTemplate template)
    {
        StringBuilder builder = new StringBuilder();
        if (template.Properties.ValueExists(StringTable.GetString(-1347872070), typeof(TimeSpan)))
        {
            TimeSpan duration = (TimeSpan)template.Properties[StringTable.GetString(-1347872070)];
            // Only durations strictly over 10 minutes are written: a parsed 600 seconds stays in
            // the template but is not emitted, while 601 is written as total seconds with a
            // string-table format under the current culture.
            if (duration > TimeSpan.FromMinutes(10d))
            {
                builder.Append(StringTable.GetString(-1347876034));
                builder.AppendLine(duration.TotalSeconds.ToString(StringTable.GetString(-1347864393)));
            }
        }
        if (template.Properties.ValueExists(StringTable.GetString(-1347865878), typeof(string)))
        {
            string text = (string)template.Properties[StringTable.GetString(-1347865878)];
            builder.Append(StringTable.GetString(-1347865714));
            builder.AppendLine(text);
        }
        if (template.Properties.ValueExists(StringTable.GetString(-1347877637), typeof(string)))
        {
            string batteryType = (string)template.Properties[StringTable.GetString(-1347877637)];
            int batteryCode = 0;
            // The comparison ignores case under the current culture and maps the two known battery
            // names to 2 and 1; any other string is written as 0.
            if (string.Compare(batteryType, StringTable.GetString(-1347864331), StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                batteryCode = 2;
            }
            else if (string.Compare(batteryType, StringTable.GetString(-1347864349), StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                batteryCode = 1;
            }
            builder.Append(StringTable.GetString(-1347867522));
            builder.AppendLine(batteryCode.ToString());
        }
        // The mode line is written when the mode holds the flagged value or when no mode property
        // exists; parsed templates always carry a mode, so after a parse it appears only if the
        // flag was read.
        if (template.Properties.ValueExists(StringTable.GetString(-1347865554)))
        {
            string mode = (string)template.Properties[StringTable.GetString(-1347865554)];
            if (mode == StringTable.GetString(-1347865598))
            {
                builder.AppendLine(StringTable.GetString(-1347876073));
            }
        }
        else
        {
            builder.AppendLine(StringTable.GetString(-1347876073));
        }
        if (template.Channels.Find(SignalTypes.Audio) != null)
        {
            builder.AppendLine(StringTable.GetString(-1347877808));
        }
        return builder.ToString();
    }
}
