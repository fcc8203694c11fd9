/*
 * Converts between a line-based device template text, with fields separated by semicolons, and
 * RecordingTemplate objects. Parsing splits the text into lines and each line into fields, then
 * passes them to the inherited Dispatch, which uses handlers registered in the constructor under
 * single-letter keys. HandleUnknownCommand turns other long lines into channels or into SpO2 and
 * capnography provider entries. Formatting writes a header line, then property lines, then channel
 * summaries sorted by name, then fixed lines for each provider. The hasPleth and hasBB flags carry
 * state from line to line and are reset at the start of each parse.
 */
using System;
using System.Collections.Generic;
using System.Text;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.SignalProcessing;
using BraneRix.ScoringEngine;

internal class RecordingTemplateParser2 : CommandRouter
{
    private bool hasPleth;
    private bool hasBB;

    #region Constructor
    public RecordingTemplateParser2()
        : base()
    {
        // P and V share one handler that reads the recording ID, start time and UTC offset; V is
        // the key OnCreateDeviceXml writes for the header.
        this.RegisterHandler("P", OnKeyPleth);
        this.RegisterHandler("V", OnKeyPleth);
        this.RegisterHandler("C", OnKeyCameraFile);
        this.RegisterHandler("B", OnKeyBCGSource);
        this.RegisterHandler("A", OnKeyAudio);
        this.RegisterHandler("R", OnKeyRecording);
    }
    #endregion Constructor

    #region Decode
    public override RecordingTemplate ParseTemplate(string xml)
    {
        string s = xml;
        // A CRLF break leaves an empty entry between its two characters, and because Split never
        // returns an empty array, each such entry is dispatched as a single empty field.
        string[] lines = s.Split(new char[] { '\n', '\r' });
        // Reset here so each provider entry is created once per parse, not once per parser
        // instance.
        this.hasPleth = false;
        this.hasBB = false;
        if (lines.Length > 0)
        {
            // Create the RecordingTemplate class and populate it
            RecordingTemplate recording = new RecordingTemplate();
            recording.Name = Strings.AsOnDevice;
            recording.Properties[RecordingPropertyKey.SoftwareVersion] = this.GetFormatVersion();
            recording.Properties[RecordingPropertyKey.BcgSource] = BcgSource.ballistocardiogram;

            // Parse the xml
            foreach (string kvString in lines)
            {
                // Both = and ; separate fields, so K=V and K;V split the same way.
                string[] kva = kvString.Split(new char[] { '=', ';' });
                if (kva.Length > 0)
                {
                    this.Dispatch(kva, recording);
                }
            }

            // A text that adds no channel, such as one with only header and property lines, gives
            // null; a single A line is enough, because it adds the audio channel.
            if (recording.Channels.Count > 0)
                return recording;

        }
        return null;
    }

    public override string FormatTemplate(RecordingTemplate recording)
    {
        StringBuilder bob = new StringBuilder();
        bob.AppendLine(OnCreateDeviceXml(recording));
        bob.Append(BuildPropertyLines(recording));

        var localChannels = new List<ChannelTemplate>(recording.Channels); // creating a local copy since we are modifying a read-only collection
        // Sorting by name makes the channel lines come out in a fixed order, whatever order the
        // channels were added in.
        localChannels.Sort(OnCompareChannels);
        foreach (var channel in localChannels)
        {
            // Audio is skipped here because BuildPropertyLines already wrote it as an A line,
            // which OnKeyAudio turns back into the audio channel.
            if(String.Compare(channel.Name, SignalTypes.Audio, StringComparison.CurrentCultureIgnoreCase) != 0)
                LorvitorDeviceUtilities.AppendChannelSummary(bob, channel);
        }

        foreach (var spp in recording.SPPChannels)
        {
            // Either provider ID handled as SpO2 gets the four SpO2-related lines, with the pin
            // number as the last field.
            if (spp.DeviceID == SignalProviders.SpO2 || spp.DeviceID == StringTable.GetString(-1347876298))
            {
                OnHandleSpo2(bob, spp.PinNumber);
            }
            if (spp.DeviceID == SignalProviders.Capnography)
            {
                OnHandleCO2(bob, spp.PinNumber);
            }
        }
        // TrimEnd drops the line break left by the last AppendLine.
        return bob.ToString().TrimEnd();
    }

    private void OnHandleSpo2(StringBuilder xml, string serialNumber)
    {
        xml.AppendLine(string.Format("N;{0};F;10;2;{1}", Strings.Label_SpO2, serialNumber));
        xml.AppendLine(string.Format("N;{0};F;10;2;{1}", Strings.Label_SpO2BB, serialNumber));
        xml.AppendLine(string.Format("N;{0};F;30;4;{1}", Strings.Label_Pulse, serialNumber));
        xml.AppendLine(string.Format("N;{0};F;100;2;{1}", Strings.Label_Pleth, serialNumber));
    }

    private void OnHandleCO2(StringBuilder xml, string serialNumber)
    {
        xml.AppendLine(string.Format("N;{0};F;150;mmHg;{1}", Strings.Label_EtCO2, serialNumber));
        xml.AppendLine(string.Format("N;{0};F;75;RPM;{1}", Strings.Label_RespRate, serialNumber));
        xml.AppendLine(string.Format("N;{0};F;200;mmHg;{1}", Strings.Label_CO2Waveform, serialNumber));
    }

    /// <summary>
    /// Compares names culture-sensitively and case-sensitively; a null name sorts before any other.
    /// </summary>
    private int OnCompareChannels(ChannelTemplate x, ChannelTemplate y)
    {
        return string.Compare(x.Name, y.Name);
    }

    /// <summary>
    /// Written into the header line and, on parse, into SoftwareVersion, so an override changes
    /// both.
    /// </summary>
    protected virtual int GetFormatVersion()
    {
        return 1;
    }
    #endregion Decode

    #region Keys
    private void OnKeyPleth(string[] values, RecordingTemplate template)
    {
        // Field 1 is not read; field 2 is the recording ID and field 3 the compact ISO start time.
        if (values.Length > 2)
            template.RecordingID = values[2];

        if (values.Length > 3)
        {
            DateTime start = values[3].CompactISOAsDateTime();
            if (start != DateTime.MinValue)
            {
                // Stays 1 when the line has no field 4; a field 4 that is not an integer leaves 0,
                // because int.TryParse sets its out value to 0 on failure.
                int utcOffset = 1;
                template.Properties[RecordingPropertyKey.StartTime] = start;
                if (values.Length > 4)
                    int.TryParse(values[4], out utcOffset);
                template.Properties[RecordingPropertyKey.UtcOffset] = utcOffset;
            }
        }
     }

    private void OnKeyRecording(string[] values, RecordingTemplate template)
    {
        if (values.Length > 1)
        {
            // Example: R;900 stores 15 minutes; a value that is non-numeric, zero or negative
            // leaves dur at or below 0, and nothing is stored.
            int dur = -1;
            int.TryParse(values[1], out dur);
            if (dur > 0)
                template.Properties[RecordingPropertyKey.Duration] = TimeSpan.FromSeconds(dur);
        }
    }

    private void OnKeyCameraFile(string[] values, RecordingTemplate template)
    {
        if (values.Length > 1)
            template.Properties[RecordingPropertyKey.VideoFileName] = values[1];
    }

    private void OnKeyBCGSource(string[] values, RecordingTemplate template)
    {
        template.Properties[RecordingPropertyKey.BcgSource] = BcgSource.ballistocardiogram;
    }

    private void OnKeyAudio(string[] values, RecordingTemplate template)
    {
        template.Channels.Add(LorvitorDeviceUtilities.GetAudioChannel());
    }

    public override void HandleUnknownCommand(string[] values, RecordingTemplate recording)
    {
        if (values.Length > 4)
        {
            ChannelTemplate channel;
            SPPTemplate spp;
            bool add = true;
            channel = new ChannelTemplate();
            channel.Name = values[0];
            channel.Label = values[1];
            channel.Type = SignalType.Parse(values[2]);
            // TryParse overwrites the initial 1, so a rate such as abc becomes 0; parsing uses the
            // current culture.
            double sr = 1;
            double.TryParse(values[3], out sr);
            channel.SamplingRate = sr;
            channel.Unit = values[4];
            channel.IsRespiratory = false;
            if (values.Length > 5)
            {
                if (values[5] == "RT")
                {
                    channel.IsRespiratory = true;
                }
                else
                {
                    // Only the first pleth-family channel in a parse creates an SpO2 provider, and
                    // its field 5 serves as both pin number and serial.
                    if (!hasPleth &&
                        (channel.Name == AnalogSignalNames.Pleth ||
                        channel.Name == AnalogSignalNames.SPO2 ||
                        channel.Name == AnalogSignalNames.PlethRaw ||
                        channel.Name == AnalogSignalNames.PlethPerfIndex))
                    {
                        spp = new SPPTemplate();
                        spp.DeviceID = SignalProviders.SpO2;
                        spp.PinNumber = values[5];
                        spp.PinSize = 6;
                        spp.DeviceSerial = values[5];
                        recording.SPPChannels.Add(spp);
                        hasPleth = true;
                    }
                    // ITB channels map to a capnography provider with pin size 9, again only for
                    // the first match in a parse.
                    if (!hasBB &&
                        (channel.Name == AnalogSignalNames.ITBElements ||
                         channel.Name == AnalogSignalNames.ITBAmplitude ||
                        channel.Name == AnalogSignalNames.ITBAverageAmplitude))
                    {
                        spp = new SPPTemplate();
                        spp.DeviceID = SignalProviders.Capnography;
                        spp.PinNumber = values[5];
                        spp.PinSize = 9;
                        spp.DeviceSerial = values[5];
                        recording.SPPChannels.Add(spp);
                        hasBB = true;
                    }
                    add = false; // interpreted as SpO2 or EtCO2
                }
            }
            // Any sixth field other than RT keeps the channel out of Channels, even when its name
            // matched neither list.
            if (add)
                recording.Channels.Add(channel);
        }
    }

    private string OnCreateDeviceXml(RecordingTemplate recording)
    {
        // Header fields line up with what OnKeyPleth reads: recording ID as field 2, start time as
        // field 3, UTC offset as field 4.
        var xml = new StringBuilder("V;1");
        xml.Append(this.GetFormatVersion().ToString());
        xml.Append(';');
        xml.Append(recording.RecordingID);
        DateTime startTime;
        int utcOffset;
        if (recording.Properties.ValueExists(RecordingPropertyKey.StartTime, typeof(DateTime)))
        {
            startTime = (DateTime)recording.Properties[RecordingPropertyKey.StartTime];
            if (startTime != DateTime.MinValue)
            { // We need to pad a ';' to the previous item
                xml.Append(';');
                xml.Append(startTime.ToCompactISOString(false));
            }
            // The offset is written only inside the start-time check, so a template with no
            // DateTime start time gets no offset field.
            if (recording.Properties.ValueExists(RecordingPropertyKey.UtcOffset, typeof(int)))
            {
                utcOffset = (int)recording.Properties[RecordingPropertyKey.UtcOffset];
                xml.Append(';');
                xml.Append(utcOffset.ToString());
            }
        }
        return xml.ToString();
    }

    protected virtual string BuildPropertyLines(RecordingTemplate recording)
    {
        StringBuilder bob = new StringBuilder();
        TimeSpan duration;
        if (recording.Properties.ValueExists(RecordingPropertyKey.Duration, typeof(TimeSpan)))
        {
            duration = (TimeSpan)recording.Properties[RecordingPropertyKey.Duration];
            // Durations of ten minutes or less are not written and come back unset after parsing;
            // 15 minutes gives R;900.
            if (duration > TimeSpan.FromMinutes(10))
            {
                bob.Append("R;"); // this is considered a RecordingKey
                bob.AppendLine(duration.TotalSeconds.ToString("0.#"));
            }
        }

        string cameraFile;
        if (recording.Properties.ValueExists(RecordingPropertyKey.VideoFileName, typeof(string)))
        {
            cameraFile = (string)recording.Properties[RecordingPropertyKey.VideoFileName];
            bob.Append("C;");
            bob.AppendLine(cameraFile);
        }

        string bcgSource;
        if (recording.Properties.ValueExists(RecordingPropertyKey.BcgSource))
        {
            bcgSource = (string)recording.Properties[RecordingPropertyKey.BcgSource];
            if (bcgSource == BcgSource.ballistocardiogram)
            {
                bob.AppendLine("B");
            }
        }

        // Audio travels as this A line rather than as a channel line.
        if (recording.Channels.Find(SignalTypes.Audio) != null)
        {
            bob.AppendLine("A");
        }

        return bob.ToString();
    }
    #endregion
}
