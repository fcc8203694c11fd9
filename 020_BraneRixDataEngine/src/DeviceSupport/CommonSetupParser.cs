/*
 * Converts between a line-based key=value setup text and a RecordingTemplate in both directions.
 * ToTemplate splits the text into lines, splits each line on '=' and ';', and hands the pieces to
 * ProcessLine. The protected static Process* helpers each take one such split line and store its
 * values on the template. After every line is read, FinalizeTemplate turns "imp_" marker channels
 * into impedance flags on their target channels. FromTemplate writes header options, then
 * channels, references and SPP lines; before writing, ValidateChannels renames duplicate signal
 * types inside the caller's template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// This class defines the concept of common setup parsing that
    /// is unrelated to the structure of the setup file - it should be
    /// shared among all previous and future setup.ini file parser versions.
    /// </summary>
    public abstract class CommonSetupParser : VersionSetupParser
    {
        /// <summary>
        /// Shared by all instances; the channel and start-time helpers log a failing line here and
        /// carry on, so one bad line does not stop the rest of the parse.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(CommonSetupParser));
               
        public override RecordingTemplate ToTemplate(string configuration)
        {
            // Splitting on both '\n' and '\r' with RemoveEmptyEntries copes with LF and CRLF
            // endings: "a\r\nb" gives ["a","b"] with no empty piece between them.
            var splitLines = configuration.Split(new [] {'\n', '\r'}, StringSplitOptions.RemoveEmptyEntries);

            if (splitLines.Length == 0) return null;

            var template = new RecordingTemplate();

            // These defaults are set before any line is read, so a file without these keys still
            // yields them; a later UserInterface or CommonReference line overwrites them.
            template.Properties["UserInterface"] = "Standard";
            template.Properties["CommonReference"] = "Disable";

            foreach (var line in splitLines)
            {
                // Both separators are used, so "StartTime=a;b" gives ["StartTime","a","b"], and
                // the key or channel name always lands in entries[0].
                var entries = line.Split(new[] { '=', ';' });

                if (entries.Length == 0)
                {
                    continue;
                }

                ProcessLine(entries, template);
            }

            // This must run after every line has been read, so that an "imp_" marker can find its
            // target channel wherever that channel appears in the file.
            FinalizeTemplate(template);

            // A text that parses without producing any channel is treated as unusable and yields
            // null.
            return template.Channels.Count > 0 ? template : null;
        }

        public override String FromTemplate(RecordingTemplate template)
        {
            StringBuilder sb = new StringBuilder();
            PropertyBag props = template.Properties;

            // The options are written in a fixed order, and the defaults used here match the ones
            // ToTemplate sets, so a round trip keeps the same values.
            sb.AppendLine(GetOption("Version", VersionNumber.ToString()));
            sb.AppendLine(GetOption("Language", props.GetString("Language", "en")));
            sb.AppendLine(GetOption("BatteryType", props.GetString("BatteryType", "Alkaline")));
            sb.AppendLine(GetOption("RecordingID", template.RecordingID));
            // When a serialized recording type is stored and deserializes to non-null, its Id
            // takes priority over template.TemplateID.
            var st = RecordingType.Deserialize(props.GetString("SerializedRecordingType", string.Empty));
            if (st != null)
            {
                sb.AppendLine(GetOption("TemplateID", st.Id.ToString()));
            }
            else
            {
                sb.AppendLine(GetOption("TemplateID", template.TemplateID));
            }

            sb.AppendLine(GetOption("UserInterface", props.GetString("UserInterface", "Standard")));
            sb.AppendLine(GetOption("CommonReference", props.GetString("CommonReference", "Disable")));

            // The PinNumber property is written under the LoginPIN key, and only when it exists as
            // a string.
            if (props.ValueExists("PinNumber", typeof(string)))
            {
                sb.AppendLine(GetOption("LoginPIN", props.GetString("PinNumber", string.Empty)));
            }
            
            if (!string.IsNullOrEmpty(template.StudyType))
            {
                sb.AppendLine(GetOption("StudyType", template.StudyType));
            }

            if (template.Schedules.Count > 0)
            {
                // GetSchedules can return empty even when schedules exist, for example when every
                // schedule has a MinValue start and no positive duration, so an empty StartTime
                // line is skipped.
                var schedules = GetSchedules(template);

                if (schedules.Length > 0)
                {
                    sb.AppendLine(GetOption("StartTime", schedules));
                }
            }

            StartRecordingType startRecordingType;
            // The startup type is stored as a string; only StartOnBelt emits a line, and other or
            // unparseable values write nothing.
            if (template.Properties.ValueExists("DeviceStartupType") &&
                Enum.TryParse<StartRecordingType>(template.Properties.GetString("DeviceStartupType", ""), out startRecordingType))
            {
                if (startRecordingType == StartRecordingType.StartOnBelt)
                {
                    sb.AppendLine(GetOption("RecordingStartOnBelts", "Enable"));
                }
            }

            var sqMinDuration = props.GetInt("SSIUseCustomDurationSeconds", 0);
            if (sqMinDuration > 0)
            {
                sb.AppendLine(GetOption("SQ_MinGoodDuration", sqMinDuration.ToString()));
            }

            if (props.GetBool("DemoOperationMode", false))
            {
                // This is written as a bare flag with no "=value"; ProcessDemoOperationMode turns
                // it back on from the key alone.
                sb.AppendLine("DemoOperationMode");
            }

            sb.AppendLine(GetOption("TimestampPeriod", "10"));


            // This must run before the channels are appended, because it renames types and labels
            // in place; the caller's template stays changed after this call.
            ValidateChannels(template);

            foreach (var channelTpl in template.Channels)
            {
                SignalUtilities.AppendChannelTemplateV3(sb, channelTpl);

                // The impedance entry is written right after the channel it belongs to, and only
                // when that channel has ImpedanceCheck set.
                if (channelTpl.ImpedanceCheck)
                {
                    SignalUtilities.AppendImpedanceTemplate(sb, channelTpl);
                }
            }

            if (template.References.Count > 0)
            {
                foreach (var reference in template.References)
                {
                    SignalUtilities.AppendReference(reference, sb);
                }
            }
            else
            {
                // When the template has no references, the default ExG reference is written, so
                // the output always holds at least one reference line.
                SignalUtilities.AppendReference(ReferenceTemplate.DefaultExGReference, sb);
            }

            foreach (var iniline in GetSppChannelLines(template.SPPChannels))
            {
              sb.AppendLine(iniline);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gives ChannelNumber 1, 2, 3… in enumeration order, overwriting earlier numbers on the
        /// SPP templates themselves, then asks each template for its line for this parser's
        /// Version.
        /// </summary>
        protected List<string> GetSppChannelLines(SPPTemplates sppTemplates)
        {
            var lines = new List<string>();
            int number = 1;
            foreach (var sppTemplate in sppTemplates)
            {
                sppTemplate.ChannelNumber = number++;
                lines.Add(sppTemplate.GetSetupIniLine(Version));
            }
            return lines;
        }

        /// <summary>
        /// call this to make changes to the template.
        /// For example, when older software version generates
        /// template with new version
        /// </summary>
        private static void ValidateChannels(RecordingTemplate template)
        {
            // Groups the channels by signal type in ChannelNumber order. In any group with more
            // than one channel, every channel but the first gets ".idx" appended to its main type
            // and its label. Example: three channels of main type M labelled A, B, C become M/A,
            // M.1/B.1 and M.2/C.2.
            var dict = new Dictionary<SignalType, List<ChannelTemplate>>();
            foreach (var channelTemplate in template.Channels.OrderBy(x => x.ChannelNumber))
            {
                // An existing group is looked up by SignalType.CompareTo rather than by the
                // dictionary's own key lookup.
                if (dict.FirstOrDefault(x => x.Key.CompareTo(channelTemplate.Type) == 0).Value == null)
                    dict.Add(channelTemplate.Type, new List<ChannelTemplate>());

                dict[channelTemplate.Type].Add(channelTemplate);
            }

            /*
             * ensure uniqueness of label and type
             * Please note that this is a compromise to backward compatibility
             * In future, these may not become required anymore
             */
            foreach (var kvPair in dict)
            {
                if (kvPair.Value.Count <= 1)
                    continue;

                // The index starts at 1, so the lowest-numbered channel of each type keeps its
                // original type and label.
                for (int idx = 1; idx < kvPair.Value.Count; idx++)
                {
                    var signalType = kvPair.Value[idx].Type;
                    kvPair.Value[idx].Type = SignalType.Parse(signalType.MainType + "." + idx,
                        signalType.SubType, signalType.Reference);
                    kvPair.Value[idx].Label = kvPair.Value[idx].Label + "." + idx;
                }
            }
        }

        static void FinalizeTemplate(RecordingTemplate template)
        {
            // The match is case-insensitive because of ToLower. ToList takes a copy, because the
            // loop below removes channels from the collection it would otherwise be enumerating.
            var impedanceChannels = template.Channels
                .Where(channel => { return channel.Name.ToLower().StartsWith("imp_"); }).ToList();

            foreach (var channel in impedanceChannels)
            {
                //remove the imp_ Channel Name
                template.Channels.Remove(channel);

                //remove the imp_ to get the name of the channel which should have Impedance ON
                if (channel.Name.Length <= "IMP_".Length)
                    continue;

                // The length check above guarantees a non-empty remainder: "IMP_C3" yields "C3",
                // while a bare "imp_" marker is only removed.
                string modifiedChannelName = channel.Name.Substring("IMP_".Length);
                var origChannel = template.Channels.FindByName(modifiedChannelName);

                // When no channel has that name, the marker is dropped without setting any flag.
                if (origChannel != null)
                {
                    origChannel.ImpedanceCheck = true;
                }
            }
        }
        
        /// <summary>
        /// Builds "start:seconds" pieces joined by ';'. A MinValue start is left out, and so is a
        /// duration that is not positive. Example: start S with 3600 s gives "S:3600"; no start
        /// with 600 s gives ":600". Seconds are rounded to whole numbers by "F0".
        /// </summary>
        private string GetSchedules(RecordingTemplate template)
        {
            if (template.Schedules.Count == 0) return string.Empty;

            var sb = new StringBuilder();

            foreach (var schedule in template.Schedules)
            {
                if (schedule.Start != DateTime.MinValue)
                {
                    sb.Append(schedule.Start.ToCompactISOString(false));
                }

                if (schedule.Duration.TotalSeconds > 0)
                {
                    sb.Append(":");
                    sb.Append(schedule.Duration.TotalSeconds.ToString("F0"));
                }

                sb.Append(";");
            }

            // TrimEnd removes every trailing ';', so trailing schedules that produced no text
            // vanish from the output.
            return sb.ToString().TrimEnd(';');
        }

        /// <summary>
        /// Writes a key=value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string GetOption(string key, string value)
        {
            // ToTemplate splits on '=' and ';', so a value containing either character does not
            // read back as one field.
            return key + "=" + value;
        }

        /// <summary>
        /// Needs at least five fields: name, label, type, sampling rate and unit. A sixth field of
        /// "Off" sets IsDC, and fields seven and eight set the external power. Example:
        /// ["EXG1","L","T","256","uV","Off"] gives a non-bipolar channel at 256 with IsDC true.
        /// </summary>
        protected static void ProcessChannelLine(string[] entries, RecordingTemplate template)
        {
            if (entries.Length <= 4)
            {
                return;
            }

            // A bad type or a non-integer rate throws and is logged; the channel is added only as
            // the last step, so no half-built channel ever reaches the template.
            try
            {
                var ct = new ChannelTemplate
                {
                    Name = entries[0],
                    Label = entries[1],
                    Type = SignalType.Parse(entries[2]),
                };
                // Only names that start with "EXG" (case-sensitive) count as non-bipolar.
                ct.IsBipolar = !ct.Name.StartsWith("EXG");
                ct.SamplingRate = int.Parse(entries[3]);
                ct.Unit = entries[4];
                if (entries.Length > 5)
                {
                    ct.IsDC = entries[5] == "Off";
                }

                // Power settings need eight fields and a parsed power type other than None;
                // otherwise the defaults stay. The voltage is stored whatever the result of its
                // parse.
                if (entries.Length > 7 && Enum.TryParse(entries[6], out SensorPowerSourceType powerType) && powerType != SensorPowerSourceType.None)
                {
                    DoubleUtils.TryParseInvariant(entries[7], out var voltageValue);
                    ct.ExternalPowerType = powerType;
                    ct.ExternalPowerValue = voltageValue;
                }
                template.Channels.Add(ct);
            }
            catch (Exception ex)
            {
                _logger.Error("Error processing channel line", ex);
            }
        }

        protected static void ProcessLanguage(string[] entries, RecordingTemplate template)
        {
            if (entries.Length > 1)
            {
                template.Properties["Language"] = entries[1];
            }
        }

        /// <summary>
        /// Text that does not parse falls back to Alkaline. Enum.TryParse also accepts numeric
        /// text, so "1" is taken as the value 1.
        /// </summary>
        static protected void ProcessBatteryType(string[] entries, RecordingTemplate template)
        {
            if (entries.Length <= 1)
            {
                return;
            }

            LorvitorDeviceConstants.BatteryType batteryType;

            if (!Enum.TryParse(entries[1], out batteryType))
            {
                batteryType = LorvitorDeviceConstants.BatteryType.Alkaline;
            }

            template.Properties["BatteryType"] = batteryType.ToString();
        }

        static protected void ProcessCommonReference(string[] entries, RecordingTemplate template)
        {
            if (entries.Length > 1)
            {
                template.Properties["CommonReference"] = entries[1];
            }
        }

        static protected void ProcessDemoOperationMode(string[] entries, RecordingTemplate template)
        {
            // Split always returns at least one element, so any line with this key turns demo mode
            // on.
            if (entries.Length > 0)
            {
                template.Properties["DemoOperationMode"] = true;
            }
        }

        /// <summary>
        /// Reads each field after the key as "start:seconds", the format GetSchedules writes. A
        /// missing start gives MinValue, and a missing duration gives -1 s, as does an unparseable
        /// one. Example: ":600" gives MinValue with 600 s. Each field is parsed on its own, so a
        /// bad one is logged and skipped while the others are still added.
        /// </summary>
        static protected void ProcessStartTime(string[] entries, RecordingTemplate template)
        {
            if (entries.Length <= 1)
            {
                return;
            }

            for (int i = 1; i < entries.Length; i++)
            {
                try
                {
                    var entry = entries[i].Split(':');

                    var start = DateTime.MinValue;
                    var duration = TimeSpan.FromSeconds(-1.0);

                    if (entry.Length > 0 && !string.IsNullOrEmpty(entry[0]))
                    {
                        start = entry[0].CompactISOAsDateTime();
                    }

                    if (entry.Length > 1 && !string.IsNullOrEmpty(entry[1]))
                    {
                        int seconds;
                        if (!int.TryParse(entry[1], out seconds))
                        {
                            seconds = -1;
                        }

                        duration = TimeSpan.FromSeconds(seconds);
                    }

                    template.Schedules.Add(start, duration);
                }
                catch (Exception ex)
                {
                    _logger.Error("Error processing start time", ex);
                }
            }
        }

        static protected void ProcessFriendlyName(string[] entries, RecordingTemplate template)
        {
            if (entries.Length <= 1)
            {
                return;
            }

            template.Properties["FriendlyName"] = entries[1];
        }

        static protected void ProcessUserInterface(string[] entries, RecordingTemplate template)
        {
            if (entries.Length <= 1)
            {
                return;
            }

            LorvitorDeviceConstants.DeviceUserInterface value;
            // An unknown value falls back to Standard, so the stored property always names a
            // member of the enum.
            if (!Enum.TryParse(entries[1], out value))
            {
                value = LorvitorDeviceConstants.DeviceUserInterface.Standard;
            }

            template.Properties["UserInterface"] = value.ToString();
        }

        protected static void ProcessRecordingID(string[] entries, RecordingTemplate template)
        {
            if (entries.Length > 1)
            {
                template.RecordingID = entries[1];
            }
        }

        protected static void ProcessTemplateID(string[] entries, RecordingTemplate template)
        {
            if (entries.Length > 1)
            {
                template.TemplateID = entries[1];
            }
        }

        protected static void ProcessStudyType(string[] entries, RecordingTemplate template)
        {
            if (entries.Length > 1)
            {
                template.StudyType = entries[1];
            }
        }

        protected static void ProcessVersion(string[] entries, RecordingTemplate template)
        {
            if(entries.Length > 1)
            {
                int version;
                // A non-numeric value stores 0, because int.TryParse sets its out value to 0 when
                // it fails.
                int.TryParse(entries[1], out version);
                template.Properties["Version"] = version;
            }
        }

        /// <summary>
        /// entries[0] (the key) becomes the reference name, and each later field is added to the
        /// reference in order; at least one field after the key is required.
        /// </summary>
        protected static void ProcessReference(string[] entries, RecordingTemplate template)
        {
            if (entries.Length > 1)
            {
                var reference = new ReferenceTemplate();

                reference.Name = entries[0];

                for (int i = 1; i < entries.Length; i++)
                {
                    reference.Add(entries[i]);
                }

                template.References.Add(reference);
            }
        }
    }
}
