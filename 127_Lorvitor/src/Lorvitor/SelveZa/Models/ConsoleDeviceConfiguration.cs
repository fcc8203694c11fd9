/*
 * Builds and validates one device's recording configuration from one of two sources: parsed
 * command-line settings (InitializeFromSettings) or an XML document (InitializeFromXml). Both
 * sources feed the same helpers for the schedule, the patient and the channels. The channel index
 * limits depend on DeviceType, so the constructor must set it before either initializer runs. Most
 * problems are not thrown but appended to Errors as code/message pairs, so callers should read
 * HasError after initializing. Only the XML path can also stop early and return false.
 */
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Lorvitor.SelveZa.Models
{
    public class ConsoleDeviceConfiguration
    {
        /// <summary>
        /// DeviceType selects the channel limits below. The three lists start empty, so later Add
        /// calls and HasError never meet null. The lists only ever grow, so initializing the same
        /// instance twice accumulates channels and errors.
        /// </summary>
        public ConsoleDeviceConfiguration(string deviceType)
        {
            DeviceType = deviceType;
            BiPolarChannelInfos = new List<ConsoleBiPolarChannelInfo>();
            EXGChannels = new List<ConsoleEXGChannelInfo>();
            Errors = new List<KeyValuePair<int, string>>();
        }

        /// <summary>
        /// Returns max allowed number of bipolar channels based on
        /// Lorvitor device type set in this.DeviceType
        /// </summary>
        private int MaximumNumberOfBiPolarChannels
        {
            // The match is exact and case-sensitive. The first two strings allow indexes 1 to 4
            // and the next two allow 1 to 2. Any other type yields 0, so every bipolar index then
            // fails the range check in AddBiPolarChannel.
            get
            {
                switch (DeviceType)
                {
                    case "TelmeTec.A1Device":
                    case "TelmeTec.A1SDevice":
                        return 4;

                    case "TelmeTec.T3SDevice":
                    case "TelmeTec.T3Device":
                        return 2;

                    default: return 0;
                }
            }
        }

        /// <summary>
        /// Returns max allowed number of exg channels based on
        /// Lorvitor device type set in this.DeviceType
        /// </summary>
        private int MaximumNumberOfExgChannels
        {
            // Only the two strings listed allow EXG channels, with indexes 1 to 13. For any other
            // type, including both T3 strings, the limit is 0 and any index is reported out of
            // range.
            get
            {
                switch (DeviceType)
                {
                    case "TelmeTec.A1SDevice":
                    case "TelmeTec.A1Device":
                        return 13;

                    default: return 0;
                }
            }
        }

        public string DeviceType { get; set; }

        public List<ConsoleBiPolarChannelInfo> BiPolarChannelInfos { get; }

        /// <summary>
        /// This is a public field rather than a get-only property, so outside code can reassign it;
        /// AddExgChannel appends to whatever list it holds.
        /// </summary>
        public List<ConsoleEXGChannelInfo> EXGChannels;

        /// <summary>
        /// Becomes true once any validation step has added an entry, even when the initializer
        /// itself returned true.
        /// </summary>
        public bool HasError => Errors.Any();

        /// <summary>
        /// Each entry pairs a numeric code with a message. Codes may repeat: 624, for example, is
        /// used both for a non-numeric index and for an out-of-range one.
        /// </summary>
        public List<KeyValuePair<int, string>> Errors { get; }

        public string RecordingId { get; set; }

        public BraneRix.DataEngine.DeviceSupport.PressureType ConfiguredPressureType { get; set; }

        public bool RecordSound { get; set; }

        /// <summary>
        /// Either value is enough. The XML path fills the PIN for one device type and the address
        /// for the others, while the command-line path may fill both.
        /// </summary>
        public bool HasOximeter => !string.IsNullOrEmpty(OximeterAddress) || !string.IsNullOrEmpty(OximeterPin);

        public string OximeterAddress { get; set; }

        public string OximeterPin { get; set; }

        public bool AdvancedMode { get; set; }

        public SubjectInfo PatientInfo { get; set; }

        public ConsoleRecordingSchedule RecordingSchedule { get; set; }

        public string BatteryType { get; set; }

        public bool StartOnBelts { get; set; }

        /// <summary>
        /// Copies settings directly and then runs the validators. Unlike the XML path it never
        /// reports failure, so every problem ends up in Errors.
        /// </summary>
        public void InitializeFromSettings(LorvitorCommandLineSettings contextSettings)
        {
            RecordingId = contextSettings.RecordingId;
            // Only the exact text "1" turns sound on; "true" or "yes" leave it off.
            RecordSound = contextSettings.RecordSound.Equals("1");
            // An unrecognised or empty pressure name falls back to Mask without adding an error.
            // This Enum.TryParse overload is case-sensitive.
            ConfiguredPressureType = Enum.TryParse(contextSettings.PressureType, out PressureType pressureType) ? pressureType : PressureType.Mask;
            OximeterAddress = contextSettings.OximeterAddress;
            OximeterPin = contextSettings.OximeterPin;
            BatteryType = contextSettings.BatteryType;
            StartOnBelts = contextSettings.StartOnBelts;

            // The order is schedule, then patient, then channels. None of these steps reads
            // another's results, so the order only affects the order of entries in Errors.
            ValidateAndSetRecordingSchedule(
                contextSettings.StartTime,
                contextSettings.NumberOfNights,
                contextSettings.Duration
            );

            ValidateAndSetPatientInfo(contextSettings);
            ValidateAndSetBiPolarChannels(contextSettings);
            ValidateAndSetExgChannels(contextSettings);
        }

        private void ValidateAndSetPatientInfo(LorvitorCommandLineSettings contextSettings)
        {
            SubjectInfo patientInfo = new SubjectInfo();
            patientInfo.SetFullName(contextSettings.PatientName);
            patientInfo.ID = contextSettings.PatientId;
            // Gender is matched case-sensitively here, whereas the XML path lowercases it first:
            // "male" gives Male, but "Male" gives Unknown.
            patientInfo.Gender = contextSettings.PatientGender.StartsWith("m") ? GenderType.Male : contextSettings.PatientGender.StartsWith("f") ? GenderType.Female : GenderType.Unknown;
            patientInfo.SocialSecurity = contextSettings.PatientSid;
            patientInfo.Address = contextSettings.PatientAddress;
            patientInfo.City = contextSettings.PatientCity;
            patientInfo.State = contextSettings.PatientState;
            patientInfo.PostalCode = contextSettings.PatientPostalCode;
            patientInfo.Phone = contextSettings.PatientPhone;
            patientInfo.Email = contextSettings.PatientEmail;
            patientInfo.Notes = contextSettings.RecordingId;

            // Height arrives in centimetres and is stored divided by 100, so 180 becomes 1.8.
            // Unparsable text leaves the default in place, and weight below is stored with no
            // conversion.
            if (double.TryParse(contextSettings.PatientHeight, out var height))
            {
                patientInfo.Height = height / 100;
            }

            if (double.TryParse(contextSettings.PatientWeight, out var weight))
            {
                patientInfo.Weight = weight;
            }

            if (!string.IsNullOrWhiteSpace(contextSettings.PatientDateOfBirth))
            {
                var dobText = contextSettings.PatientDateOfBirth;
                // DateTime.TryParse uses the current culture. Only when it fails is the compact
                // ISO extension tried; if that throws, the date of birth stays unset and no error
                // is recorded.
                if (DateTime.TryParse(dobText, out var dt))
                {
                    patientInfo.DateOfBirth = dt;
                }
                else
                {
                    try
                    {
                        patientInfo.DateOfBirth = dobText.CompactISOAsDateTime();
                    }
                    catch
                    {
                    }
                }
            }

            PatientInfo = patientInfo;
        }

        /// <summary>
        /// Reads the Configuration element under the root and returns false with an error in the
        /// early cases: a missing element, a missing or blank recording ID, or a bad oximeter
        /// value. Later problems, such as channel or schedule errors, only add to Errors, and the
        /// method still returns true.
        /// </summary>
        public bool InitializeFromXml(XmlDocument doc)
        {
            // Configuration has to be a direct child of doc element
            if (doc.DocumentElement["Configuration"] == null)
            {
                AddError(608, "Configuration node not present in the XML configuration file");
                return false;
            }

            var configurationNode = doc.DocumentElement["Configuration"];

            if (configurationNode["RecordingID"] == null)
            {
                AddError(603, "There is no recording ID in the configuration file.");
                return false;
            }
            RecordingId = configurationNode["RecordingID"].InnerText;

            // An element that is present but empty or whitespace is treated the same as a missing
            // one and gets the same code, 603.
            if (string.IsNullOrWhiteSpace(RecordingId))
            {
                AddError(603, "There is no recording ID in the configuration file.");
                return false;
            }

            // Absent elements reset these two flags to false, so values from an earlier
            // initialization do not survive.
            if (configurationNode["SnoreSound"] != null)
            {
                RecordSound = (configurationNode["SnoreSound"].InnerText == "1");
            }
            else
            {
                RecordSound = false;
            }

            if (configurationNode["StartOnBelts"] != null)
            {
                StartOnBelts = (configurationNode["StartOnBelts"].InnerText == "1");
            }
            else
            {
                StartOnBelts = false;
            }

            // BatteryType keeps its previous value when the element is absent, unlike the flags
            // above.
            if (configurationNode["BatteryType"] != null)
            {
                BatteryType = configurationNode["BatteryType"].InnerText;
            }

            // Missing and unrecognised pressure text both give Mask.
            if (configurationNode["Pressure"] != null)
            {
                ConfiguredPressureType = Enum.TryParse(configurationNode["Pressure"].InnerText,
                    out PressureType pressureType)
                    ? pressureType
                    : PressureType.Mask;
            }
            else
            {
                ConfiguredPressureType = PressureType.Mask;
            }

            // The oximeter value is interpreted by device type. For the T3Device string it is
            // stored as a PIN that must not be blank; every other type requires a valid Bluetooth
            // address. Either failure returns false at once, leaving the channels, schedule and
            // patient unread.
            if (configurationNode["Oximeter"] != null)
            {
                var oxiId = configurationNode["Oximeter"].InnerText;

                if (DeviceType.Equals("TelmeTec.T3Device"))
                {
                    if (!string.IsNullOrWhiteSpace(oxiId))
                    {
                        OximeterPin = oxiId;
                    }
                    else
                    {
                        AddError(604, "Oximeter serial cannot be empty");
                        return false;
                    }
                }
                else
                {
                    if (BluetoothAddress.IsValid(oxiId))
                    {
                        OximeterAddress = oxiId;
                    }
                    else
                    {
                        AddError(630, "Invalid oximeter address, should be on the form XX:XX:XX:XX:XX:XX");
                        return false;
                    }
                }
            }

            // SignalStatus only switches AdvancedMode; an absent element leaves the current value
            // unchanged.
            if (configurationNode["SignalStatus"] != null)
            {
                AdvancedMode = (configurationNode["SignalStatus"].InnerText == "1");
            }

            // Load Bi-Polar config
            var channelNodes = configurationNode.SelectNodes("./Channel");
            // The ./Channel path selects only direct children named Channel, so nested ones are
            // ignored.
            if (channelNodes != null && channelNodes.Count > 0)
            {
                HandleBiPolarConfiguration(channelNodes);
            }

            // Load exg config
            var exgChannelNodes = configurationNode.SelectNodes("./EXGChannel");
            if (exgChannelNodes != null && exgChannelNodes.Count > 0)
            {
                // Both T3 strings reject EXG channels with a single 628 error for the whole list,
                // and none of the nodes is added.
                if (DeviceType.Equals("TelmeTec.T3SDevice") ||
                    DeviceType.Equals("TelmeTec.T3Device"))
                {
                    AddError(628, "EXG channels are not available for T3 devices");
                }
                else
                {
                    HandleEXGChannels(exgChannelNodes);
                }
            }

            // A missing Recording element gives a null schedule rather than an error.
            var recordingNode = configurationNode["Recording"];
            HandleRecordingConfiguration(recordingNode);

            // Patient sits beside Configuration under the root element. Without it, PatientInfo
            // becomes an empty SubjectInfo instead of null.
            var patientNode = doc.DocumentElement["Patient"];
            if (patientNode != null)
            {
                HandlePatientInfoNode(patientNode, RecordingId);
            }
            else
            {
                PatientInfo = new SubjectInfo();
            }

            return true;
        }

        /// <summary>
        /// Copies each patient element that exists and leaves absent ones at the SubjectInfo
        /// defaults. The only caller passes a non-null node, and the recording ID is written into
        /// Notes.
        /// </summary>
        private void HandlePatientInfoNode(XmlNode patientNode, string recID)
        {
            if (patientNode == null)
            {
                AddError(613, "Patient information not found in the configuration xml file");
            }

            SubjectInfo patientInfo = new SubjectInfo();

            if (patientNode["Name"] != null)
            {
                patientInfo.SetFullName(patientNode["Name"].InnerText);
            }

            if (patientNode["ID"] != null)
            {
                patientInfo.ID = patientNode["ID"].InnerText;
            }

            if (patientNode["Gender"] != null)
            {
                // Lowercasing first means "Male", "M" and "male" all give Male.
                var gender = patientNode["Gender"].InnerText.ToLower();
                patientInfo.Gender = gender.StartsWith("m") ? GenderType.Male : gender.StartsWith("f") ? GenderType.Female : GenderType.Unknown;
            }

            if (patientNode["DOB"] != null)
            {
                var dobText = patientNode["DOB"].InnerText;
                if (DateTime.TryParse(dobText, out var dt))
                {
                    patientInfo.DateOfBirth = dt;
                }
                else
                {
                    try
                    {
                        patientInfo.DateOfBirth = dobText.CompactISOAsDateTime();
                    }
                    catch
                    {
                    }
                }
            }

            if (patientNode["Height"] != null)
            {
                // Height is read only when its unit attribute says cm, in any case. A missing
                // attribute or another unit leaves Height unset; 175 cm is stored as 1.75.
                var unitAttribute = patientNode["Height"].Attributes["unit"];
                if (unitAttribute?.InnerText.ToLower() == "cm")
                {
                    if (double.TryParse(patientNode["Height"].InnerText, out var value))
                    {
                        patientInfo.Height = value / 100;
                    }
                }
            }

            if (patientNode["Weight"] != null)
            {
                var unitAttribute = patientNode["Weight"].Attributes["unit"];
                // Weight likewise needs the unit kg and is stored unconverted.
                if (unitAttribute?.InnerText.ToLower() == "kg" )
                {
                    if (double.TryParse(patientNode["Weight"].InnerText, out var value))
                    {
                        patientInfo.Weight = value;
                    }
                }
            }

            if (patientNode["SocialSecurityNumber"] != null)
            {
                patientInfo.SocialSecurity = patientNode["SocialSecurityNumber"].InnerText;
            }

            if (patientNode["Address"] != null)
            {
                patientInfo.Address = patientNode["Address"].InnerText;
            }

            if (patientNode["City"] != null)
            {
                patientInfo.City = patientNode["City"].InnerText;
            }

            if (patientNode["State"] != null)
            {
                patientInfo.State = patientNode["State"].InnerText;
            }

            if (patientNode["PostalCode"] != null)
            {
                patientInfo.PostalCode = patientNode["PostalCode"].InnerText;
            }

            if (patientNode["Phone"] != null)
            {
                patientInfo.Phone = patientNode["Phone"].InnerText;
            }

            if (patientNode["Email"] != null)
            {
                patientInfo.Email = patientNode["Email"].InnerText;
            }
            patientInfo.Notes = recID;

            PatientInfo = patientInfo;
        }

        /// <summary>
        /// Reads Duration, DateTime and Nights. Missing child elements become null, which
        /// ValidateAndSetRecordingSchedule treats as not set.
        /// </summary>
        private void HandleRecordingConfiguration(XmlNode recordingNode)
        {
            if (recordingNode == null)
            {
                RecordingSchedule = null;
                return;
            }

            var recordingDuration = recordingNode["Duration"]?.InnerText;
            var scheduledRecordingTime = recordingNode["DateTime"]?.InnerText;
            var numberOfNights = recordingNode["Nights"]?.InnerText;

            ValidateAndSetRecordingSchedule(scheduledRecordingTime, numberOfNights, recordingDuration);
        }

        /// <summary>
        /// Builds a schedule from three optional texts and records each problem in Errors without
        /// stopping, so a schedule with only some values set is still stored. Duration is parsed
        /// before the start time because the start-time check reads DurationHours.
        /// </summary>
        private void ValidateAndSetRecordingSchedule(string startTimeText, string numberOfNightsText, string durationText)
        {
            // All three empty means no schedule at all, which also clears any earlier one.
            if (string.IsNullOrEmpty(startTimeText) && string.IsNullOrEmpty(numberOfNightsText) &&
                string.IsNullOrEmpty(durationText))
            {
                RecordingSchedule = null;
                return;
            }

            var schedule = new ConsoleRecordingSchedule();

            if (!string.IsNullOrEmpty(durationText))
            {
                if (!Int32.TryParse(durationText, out var recordingDuration))
                {
                    AddError(605, "Recording duration set but is an invalid value");
                }
                else
                {
                    // A zero or negative duration is accepted silently and leaves DurationHours at
                    // 0, which then triggers 625 if a start time is given.
                    if (recordingDuration > 0)
                    {
                        schedule.DurationHours = recordingDuration;
                    }
                }
            }

            if (!string.IsNullOrEmpty(startTimeText))
            {
                var scheduledRecordingTime = startTimeText;
                var scheduledDate = DateTime.MinValue;
                // A failed parse leaves scheduledDate at DateTime.MinValue, which makes every
                // later check fire. Bad text with no duration therefore yields 626, 606, 625 and
                // 606 again: four errors in all.
                try
                {
                    scheduledDate = scheduledRecordingTime.CompactISOAsDateTime();
                }
                catch (Exception)
                {
                    AddError(626, string.Format("Failed to parse {0} to Date", scheduledRecordingTime));
                }

                // The comparison uses local DateTime.Now, so a start equal to or later than the
                // current moment passes.
                if (scheduledDate < DateTime.Now)
                {
                    AddError(606, "Scheduled time set but is invalid or less than the current time");
                }

                if (schedule.DurationHours <= 0)
                {
                    AddError(625, string.Format("Scheduled time is set to {0} but duration has not been set", scheduledDate));
                }

                // Only a parsed date is stored; a valid past date is still stored here after its
                // 606 error.
                if (scheduledDate > DateTime.MinValue)
                {
                    schedule.RecordingStart = scheduledDate;
                }
                else
                {
                    AddError(606, "Scheduled time set but is invalid or less than the current time");
                }
            }

            if (!string.IsNullOrEmpty(numberOfNightsText))
            {
                if (!Int32.TryParse(numberOfNightsText, out var nights))
                {
                    AddError(607, "Number of nights set but is an invalid value");
                }
                else
                {
                    // Any integer is stored, including zero or negative counts; only non-numeric
                    // text is an error.
                    schedule.NumberOfNights = nights;
                }
            }

            RecordingSchedule = schedule;
        }

        /// <summary>
        /// Each entry is expected as index;type;subtype separated by semicolons. An entry with
        /// fewer than three parts throws IndexOutOfRangeException instead of adding an error, and
        /// extra parts are ignored.
        /// </summary>
        private void ValidateAndSetExgChannels(LorvitorCommandLineSettings contextSettings)
        {
            {
                foreach (var exgChannelsConfiguration in contextSettings.ExgChannelsConfigurations)
                {
                    var channelData = exgChannelsConfiguration.Split(';');
                    AddExgChannel(
                        channelData[0],
                        channelData[1],
                        channelData[2]
                    );
                }
            }
        }

        /// <summary>
        /// Each entry is expected as index;type;label;unit. An entry with fewer than four parts
        /// throws IndexOutOfRangeException, and extra parts are ignored.
        /// </summary>
        private void ValidateAndSetBiPolarChannels(LorvitorCommandLineSettings contextSettings)
        {
            {
                foreach (var biPolarChannelsConfiguration in contextSettings.BiPolarChannelsConfigurations)
                {
                    var channelData = biPolarChannelsConfiguration.Split(';');
                    AddBiPolarChannel(
                        channelData[0],
                        channelData[1],
                        channelData[2],
                        channelData[3]
                    );
                }
            }
        }

        /// <summary>
        /// Runs every check and then adds the channel regardless, so a bad channel still appears in
        /// EXGChannels alongside its errors.
        /// </summary>
        private void AddExgChannel(string index, string type, string subType)
        {
            if (string.IsNullOrWhiteSpace(type))
            {
                AddError(621, "Channel is configured but type is empty");
            }

            if (string.IsNullOrWhiteSpace(subType))
            {
                AddError(627, "Channel is configured but sub-type is empty ");
            }

            if (string.IsNullOrWhiteSpace(index))
            {
                AddError(623, "Channel is configured but index is empty");
            }

            // A failed parse leaves validIntForIndex at 0, so a non-numeric index also fails the
            // range check and records 624 twice. With the 13-channel limit, index 14 gives one
            // error and index 13 gives none.
            if (!Int32.TryParse(index, out int validIntForIndex))
            {
                AddError(624, string.Format("Channel index {0} is not a number", index));
            }

            if (validIntForIndex <= 0 || validIntForIndex > MaximumNumberOfExgChannels)
            {
                AddError(624, string.Format("Channel index value can only be between 1 and {0}",
                    MaximumNumberOfExgChannels));
            }


            // SignalType.Parse receives the type and sub-type exactly as given, even when they
            // were reported empty above.
            var consoleChannelInfo = new ConsoleEXGChannelInfo()
            {
                ChannelNumber = index,
                SignalType = SignalType.Parse(type, subType),
            };

            EXGChannels.Add(consoleChannelInfo);
        }

        /// <summary>
        /// Follows the same check-then-add pattern as AddExgChannel, with a label and unit instead
        /// of a sub-type. An empty label reuses code 621, the code the EXG path gives an empty
        /// type, while an empty bipolar type gets 622.
        /// </summary>
        private void AddBiPolarChannel(string index, string type, string label, string unit)
        {
            if (string.IsNullOrWhiteSpace(label))
            {
                AddError(621, "Channel configured but label is empty");
            }

            if (string.IsNullOrWhiteSpace(type))
            {
                AddError(622, "Channel is configured but type is empty ");
            }

            if (string.IsNullOrWhiteSpace(index))
            {
                AddError(623, "Channel is configured but index is empty");
            }

            if (!Int32.TryParse(index, out int validIntForIndex))
            {
                AddError(624, string.Format("Channel index {0} is not a number", index));
            }

            // With a limit of 2, index 0 or 3 records the range error. With an unknown device type
            // the limit is 0, and even index 1 fails.
            if (validIntForIndex <= 0 || validIntForIndex > MaximumNumberOfBiPolarChannels)
            {
                AddError(624, string.Format("Channel index value can only be between 1 and {0}",
                    MaximumNumberOfBiPolarChannels));
            }


            // Unit is copied without validation and may be empty.
            var consoleChannelInfo = new ConsoleBiPolarChannelInfo()
            {
                ChannelNumber = index,
                Label = label,
                SignalType = SignalType.Parse(type),
                Unit = unit
            };

            BiPolarChannelInfos.Add(consoleChannelInfo);
        }

        /// <summary>
        /// Missing child elements default to empty strings, so AddExgChannel reports them as empty
        /// instead of receiving null.
        /// </summary>
        private void HandleEXGChannels(XmlNodeList channelNodes)
        {
            foreach (XmlNode channelNode in channelNodes)
            {
                var index = string.Empty;
                var subType = string.Empty;
                var type = string.Empty;

                if (channelNode["Number"] != null)
                {
                    index = channelNode["Number"].InnerText;
                }

                if (channelNode["Type"] != null)
                {
                    type = channelNode["Type"].InnerText;
                }

                if (channelNode["SubType"] != null)
                {
                    subType = channelNode["SubType"].InnerText;
                }

                AddExgChannel(index, type, subType);
            }
        }


        /// <summary>
        /// Each Channel node becomes exactly one bipolar entry, even a node with no children, whose
        /// empty fields then each produce an error.
        /// </summary>
        private void HandleBiPolarConfiguration(XmlNodeList channelNodes)
        {
            foreach (XmlNode channelNode in channelNodes)
            {
                var index = string.Empty;
                var label = string.Empty;
                var type = string.Empty;
                var unit = string.Empty;

                if (channelNode["Number"] != null)
                {
                    index = channelNode["Number"].InnerText;
                }

                if (channelNode["Label"] != null)
                {
                    label = channelNode["Label"].InnerText;
                }

                if (channelNode["Type"] != null)
                {
                    type = channelNode["Type"].InnerText;
                }

                if (channelNode["Unit"] != null)
                {
                    unit = channelNode["Unit"].InnerText;
                }

                AddBiPolarChannel(index, type, label, unit);
            }
        }

        /// <summary>
        /// The single collection point for every validation problem; it does not throw and does not
        /// remove duplicates.
        /// </summary>
        private void AddError(int code, string message)
        {
            Errors.Add(new KeyValuePair<int, string>(code, message));
        }
    }
}
