/*
 * Reads and writes the older setup.ini text format. ToTemplate splits the text into lines, then
 * splits each line into fields on '=' and ';'. The handlers registered by key in the constructor
 * and the OnProcessUnhandledLine override then fill in a RecordingTemplate. FromTemplate goes the
 * other way, writing a header line, option lines, name-sorted channel lines and SPP device lines.
 * The two flags carry state across the lines of a single parse, and ToTemplate resets them, so
 * calls on one instance must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// Setup.ini parser for  SEIII devices with firmware 2.x.x (or before)
    /// </summary>
    internal class Version1SetupParser : VersionSetupParser
    {
        /// <summary>
        /// Fixed channel numbers given to the oximeter and CO2 SPP templates built while parsing;
        /// FromTemplate never writes them, because it picks those two devices by DeviceID.
        /// </summary>
        private const int OximeterChannelNumber = 98;
        private const int RespSenseChannelNumber = 99;

        /// <summary>
        /// Set once the first oximeter or CO2 channel line has produced its SPP template, so the
        /// remaining lines of the same device add nothing more; reset at the start of every
        /// ToTemplate.
        /// </summary>
        private bool _oximeterSet;
        private bool _co2Set;

        /// <summary>
        /// Each key registered here is also a key that GetRecordingHeader or GetOptions writes, so
        /// a written file reads back through the same handlers.
        /// </summary>
        public Version1SetupParser()
        {
            AddLineProcessor("Recording", ProcessHeader);
            AddLineProcessor("Language", ProcessLanguage);
            AddLineProcessor("AdvancedOperationMode", ProcessDisplayMode);
            AddLineProcessor("SnoringSound", ProcessSnoringSound);
            AddLineProcessor("RecordingDuration", ProcessDuration);
        }

        public override SetupParserVersion Version { get { return SetupParserVersion.OldLegacy; } }

        public override RecordingTemplate ToTemplate(string configuration)
        {
            // Splitting on both characters turns each CRLF into an extra empty line, which is
            // passed on like any other line as a single empty field.
            string[] lines = configuration.Split(new[] { '\n', '\r' });
            _oximeterSet = false;
            _co2Set = false;
            if (lines.Length > 0)
            {
                RecordingTemplate template = new RecordingTemplate();
                template.Name = Strings.AsOnDevice;
                template.Properties["Version"] = VersionNumber;
                // Starts as Standard; no handler in this class sets any other value.
                template.Properties["UserInterface"] = "Standard";

                foreach (string line in lines)
                {
                    string[] entries = line.Split('=', ';');
                    if (entries.Length > 0)
                    {
                        ProcessLine(entries, template);
                    }
                }
                // A configuration without any channel line yields null rather than an empty
                // template, even when header or option lines were present.
                if (template.Channels.Count > 0)
                {
                    return template;
                }
            }
            return null;
        }

        public override string FromTemplate(RecordingTemplate template)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(GetRecordingHeader(template));
            builder.Append(GetOptions(template));

            // 1.x syntax has sorted channels
            List<ChannelTemplate> temp = new List<ChannelTemplate>(template.Channels);
            temp.Sort(Comparison);

            foreach (var ct in temp)
            {
                // Audio is left out because GetOptions writes the SnoringSound option instead,
                // which ProcessSnoringSound turns back into the audio channel; here the name is
                // matched case-insensitively, while GetOptions finds the channel by its signal
                // type.
                if (string.Compare(ct.Name, "Audio", StringComparison.CurrentCultureIgnoreCase) != 0)
                {
                    SignalUtilities.AppendChannelTemplate(builder, ct);
                }
            }
            // Only generic SPP devices take a number, starting at 1; the oximeter and CO2 devices
            // use none, so oximeter, device A, device B gives A=1 and B=2.
            int channelNumber = 1;

            foreach (var sppTemplate in template.SPPChannels)
            {
                switch (sppTemplate.DeviceID)
                {
                    case "TelmeTec.Elratro3150Oximeter":
                        AddSpO2Channels(builder, sppTemplate.PinNumber);
                        break;
                    case "TelmeTec.ElratroRespSense":
                        AddCO2Channels(builder, sppTemplate.PinNumber);
                        break;
                    default:
                        // in 1.x world, the SPP channels begins AFTER all physical channels, so the channel number for an SPP is not fixed but depends on how many physical channels and preceding SPPs record data
                        sppTemplate.ChannelNumber = channelNumber;
                        AddGenericSPPChannel(builder, sppTemplate);
                        channelNumber++;
                        break;
                }
            }

            // TrimEnd drops the line break that ends the last line.
            return builder.ToString().TrimEnd();
        }

        /// <summary>
        /// pre-3.0 version of setup.ini do not have SPP channels
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="sppTemplate"></param>
        private void AddGenericSPPChannel(StringBuilder builder, SPPTemplate sppTemplate)
        {
            // The line text comes from the SPP template itself, in the form it produces for this
            // parser's Version.
            builder.AppendLine(sppTemplate.GetSetupIniLine(Version));
        }

        /// <summary>
        /// Writes the fixed four oximeter lines, each ending with the pin as a sixth field; on
        /// reading, that sixth field makes OnProcessUnhandledLine rebuild one oximeter SPP template
        /// instead of four channels.
        /// </summary>
        private void AddSpO2Channels(StringBuilder builder, string pin)
        {
            builder.AppendLine("SpO2=" + Strings.Label_SpO2 + ";SpO2.Averaged-Probe;3;%;" + pin);
            builder.AppendLine("SpO2BB=" + Strings.Label_SpO2BB + ";SpO2.BeatBeat-Probe;3;%;" + pin);
            builder.AppendLine("Pulse=" + Strings.Label_Pulse + ";Pulse.Averaged-Probe;3;bpm;" + pin);
            builder.AppendLine("Pleth=" + Strings.Label_Pleth + ";Pleth;75;;" + pin);
        }

        /// <summary>
        /// Writes the three CO2 lines at rate 4 with the pin as a sixth field, which reads back as
        /// one RespSense SPP template.
        /// </summary>
        private void AddCO2Channels(StringBuilder builder, string pin)
        {
            builder.AppendLine("EtCO2_ET=" + Strings.Label_EtCO2 + ";CO2.EndTidal;4;mmHg;" + pin);
            builder.AppendLine("EtCO2_RR=" + Strings.Label_Resp_Rate + ";Resp.Rate-EtCO2;4;rpm;" + pin);
            builder.AppendLine("EtCO2_Waveform=" + Strings.Label_CO2Waveform + ";CO2.Waveform;4;mmHg;" + pin);
        }

        private int Comparison(ChannelTemplate t1, ChannelTemplate t2)
        {
            // Culture-sensitive, case-aware name comparison, as string.Compare(string, string)
            // performs it.
            return string.Compare(t1.Name, t2.Name);
        }

        /// <summary>
        /// For "Recording=version;id;start;days", index 2 is the recording ID, 3 the compact ISO
        /// start time and 4 the day count; the version at index 1 is not read back.
        /// </summary>
        private void ProcessHeader(string[] entries, RecordingTemplate template)
        {
            if (entries.Length > 2)
            {
                template.RecordingID = entries[2];
            }

            if (entries.Length > 3)
            {
                DateTime startTime = entries[3].CompactISOAsDateTime();
                // A MinValue result counts as an unparsable time, and then neither StartDateTime
                // nor NumberOfDays is stored.
                if (startTime != DateTime.MinValue)
                {
                    int numDays = 1;
                    template.Properties["StartDateTime"] = startTime;
                    if (entries.Length > 4)
                    {
                        // Days default to 1 when the field is absent, but a non-numeric field
                        // makes TryParse store 0.
                        int.TryParse(entries[4], out numDays);
                    }
                    template.Properties["NumberOfDays"] = numDays;
                }
            }
        }

        private void ProcessDuration(string[] entries, RecordingTemplate template)
        {
            if (entries.Length <= 1)
                return;
            int totalSeconds;
            // A missing or non-numeric value leaves 0, and negatives also fail the check, so only
            // positive seconds become a Duration; 3600 gives one hour.
            int.TryParse(entries[1], out totalSeconds);

            if (totalSeconds > 0)
            {
                template.Properties["Duration"] = TimeSpan.FromSeconds(totalSeconds);
            }
        }

        private void ProcessLanguage(string[] entries, RecordingTemplate template)
        {
            if (entries.Length > 1)
            {
                template.Properties["Language"] = entries[1];
            }
        }

        /// <summary>
        /// The fields are ignored; the line's presence alone sets Standard, matching GetOptions,
        /// which writes AdvancedOperationMode whenever UserInterface is Standard.
        /// </summary>
        private void ProcessDisplayMode(string[] entries, RecordingTemplate template)
        {
            // always standard UI in this version
            template.Properties["UserInterface"] = "Standard";
        }

        private void ProcessSnoringSound(string[] entries, RecordingTemplate template)
        {
            // The key alone stands for the 8000 Hz audio channel, and each occurrence adds another
            // copy.
            template.Channels.Add(SignalUtilities.GetAudioChannel());
        }

        public override void OnProcessUnhandledLine(string[] entries, RecordingTemplate template)
        {
            // Channel line: name;label;type;rate;unit plus an optional sixth field; lines with
            // fewer than five fields are ignored.
            if (entries.Length > 4)
            {
                bool addChannel = true;
                ChannelTemplate ct = new ChannelTemplate();
                ct.Name = entries[0];
                ct.Label = entries[1];
                ct.Type = SignalType.Parse(entries[2]);
                double samplingRate = 1;
                // Parsing uses the current culture, and on failure TryParse sets the rate to 0,
                // not to 1.
                double.TryParse(entries[3], out samplingRate);
                ct.SamplingRate = samplingRate;
                ct.Unit = entries[4];
                ct.IsRespiratory = false;

                if (entries.Length > 5)
                {
                    // Slow is what SignalUtilities.AppendChannelTemplate writes for respiratory
                    // channels that have no BtSerial property.
                    if (entries[5] == "Slow")
                    {
                        ct.IsRespiratory = true;
                    }
                    else
                    {
                        // Any other sixth field is taken as a device pin and used as both
                        // PinNumber and DeviceSerial; only the first oximeter-named or CO2-named
                        // line creates an SPP template.
                        if (!_oximeterSet)
                        {
                            if ((ct.Name == "SpO2") || (ct.Name == "Pulse") || (ct.Name == "Pleth") || (ct.Name == "SpO2BB"))
                            {
                                var oximeter = new SPPTemplate();
                                oximeter.DeviceID = "TelmeTec.Elratro3150Oximeter";
                                oximeter.PinNumber = entries[5];
                                oximeter.PinSize = 6; // fixed at 6
                                oximeter.DeviceSerial = entries[5];
                                oximeter.ChannelNumber = OximeterChannelNumber; // this number cannot be used from actual physical device!

                                template.SPPChannels.Add(oximeter);
                                _oximeterSet = true;
                            }
                        }

                        if (!_co2Set)
                        {
                            if ((ct.Name == "EtCO2_ET") || (ct.Name == "EtCO2_RR") || (ct.Name == "EtCO2_Waveform"))
                            {
                                var co2 = new SPPTemplate();
                                co2.DeviceID = "TelmeTec.ElratroRespSense";
                                co2.PinNumber = entries[5];
                                co2.PinSize = 9; // fixed at 9
                                co2.DeviceSerial = entries[5];
                                co2.ChannelNumber = RespSenseChannelNumber; // this number cannot be used from actual physical device!

                                template.SPPChannels.Add(co2);
                                _co2Set = true;
                            }
                        }
                        // The channel is dropped for every sixth field other than Slow, even when
                        // its name matches neither device.
                        addChannel = false;
                    }
                }

                if (addChannel)
                {
                    template.Channels.Add(ct);
                }
            }
        }

        /// <summary>
        /// Writes "Recording=version;id", then the start time if it is not MinValue; the day count
        /// is written only when a DateTime start property exists at all.
        /// </summary>
        string GetRecordingHeader(RecordingTemplate template)
        {
            // Recording=1;Rec_1;2010-03-23_14:26:31;1
            StringBuilder builder = new StringBuilder();
            builder.Append("Recording=");
            builder.Append(VersionNumber.ToString());
            builder.Append(";");
            builder.Append(template.RecordingID);
            if (template.Properties.ValueExists("StartDateTime", typeof(DateTime)))
            {
                DateTime dt = (DateTime)template.Properties["StartDateTime"];
                if (dt != DateTime.MinValue)
                {
                    builder.Append(";");
                    builder.Append(dt.ToCompactISOString(false));
                }

                if (template.Properties.ValueExists("NumberOfDays", typeof(int)))
                {
                    int days = (int)template.Properties["NumberOfDays"];
                    builder.Append(";");
                    builder.Append(days.ToString());
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Virtual so that Version2SetupParser can append its battery line after these options.
        /// </summary>
        protected virtual string GetOptions(RecordingTemplate template)
        {
            StringBuilder builder = new StringBuilder();
            if (template.Properties.ValueExists("Duration", typeof(TimeSpan)))
            {
                TimeSpan duration = (TimeSpan)template.Properties["Duration"];
                // Durations of ten minutes or less are not written; 600 s is omitted, while 601 s
                // is written as 601.
                if (duration > TimeSpan.FromMinutes(10))
                {
                    builder.Append("RecordingDuration=");
                    builder.AppendLine(duration.TotalSeconds.ToString("F0"));
                }
            }

            if (template.Properties.ValueExists("Language", typeof(string)))
            {
                string lang = (string)template.Properties["Language"];
                builder.Append("Language=");
                builder.AppendLine(lang);
            }

            // Standard is written as the AdvancedOperationMode key, which ProcessDisplayMode reads
            // back as Standard.
            if (template.Properties.ValueExists("UserInterface") &&
                (string)template.Properties["UserInterface"] == "Standard")
            {
                builder.AppendLine("AdvancedOperationMode");
            }

            // SnoringSound stands in for the audio channel line that FromTemplate skips.
            if (template.Channels.Find(SignalTypes.Audio) != null)
            {
                builder.AppendLine("SnoringSound");
            }
            return builder.ToString();

            // note that the NasalPressure sensor type HIGH/LOW gain is lost upon writing setup.ini back out, because this version doesn't support a specificier for high or low gain
        }
    }


}
