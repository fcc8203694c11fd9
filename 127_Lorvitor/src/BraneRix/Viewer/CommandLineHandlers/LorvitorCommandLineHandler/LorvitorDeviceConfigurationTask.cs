/*
 * Turns an XML configuration file into a recording setup on a T3 device mounted at the device
 * path. Configure first builds an ASDBConfiguration from the firmware version in the device's
 * Device.ini, then fills it from the Configuration element, stopping with a numbered error at the
 * first invalid or missing required value. Only after every check has passed does it clear old
 * recording files, write Setup.ini, encrypt and write the optional Patient element as
 * PatientInfo.npf, and drop a clock-sync command file onto the device. Known oximeter and EtCO2
 * Bluetooth IDs are kept in two instance lists, loaded from and saved back to application settings
 * as semicolon-separated strings.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.IniFile;
using Lorvitor.DataManagement.DeviceSupport;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine;
using QuadeZo.QuadeZo.A1;

using BraneRix.Cryptography;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /configure: writes the XML configuration file's recording setup (Setup.ini, made through ASDBConfiguration from
    /// the firmware in the device's Device.ini) and patient (PatientInfo.npf) to the T3 device at /device, then syncs its clock.
    /// </summary>
    internal class LorvitorDeviceConfigurationTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get 
            {
                return "Configure Device";
            }
        }
        public override string Description
        {
            get { return "Configures a device from an XML configuration file"; }
        }
        public override string[] Usages
        {
            get { return new[] { "/device <device_path> /configure <configuration.xml>" }; }
        }

        #region Xml
        /// <summary>
        /// Element names looked up as direct children: Configuration and Patient under the document
        /// root, the recording settings under Configuration, Number, Label, Type and Unit under
        /// each Channel, Duration, DateTime and Nights under Recording, and the personal fields
        /// under Patient.
        /// </summary>
        internal static class Schema
        {
            internal const string Configuration = "Configuration";

            internal const string RecordingID = "RecordingID";
            internal const string SnoreSound = "SnoreSound";
            internal const string Pressure = "Pressure";

            internal const string Type = "Type";

            internal const string Channel = "Channel";
            internal const string Number = "Number";
            internal const string Label = "Label";
            internal const string Unit = "Unit";

            internal const string Oximeter = "Oximeter";
            internal const string EtCO2 = "EtCO2";

            internal const string SerialNumber = "SerialNumber";

            internal const string Recording = "Recording";
            internal const string Duration = "Duration";
            internal const string StartAt = "StartAt";
            internal const string DateTime = "DateTime";
            internal const string Nights = "Nights";

            internal const string Patient = "Patient";
            internal const string ID = "ID";
            internal const string Name = "Name";
            internal const string Gender = "Gender";
            internal const string Height = "Height";
            internal const string Weight = "Weight";
            internal const string SignalStatus = "SignalStatus";
            internal const string DOB = "DOB";
            internal const string SocialSecurityNumber = "SocialSecurityNumber";
            internal const string Address = "Address";
            internal const string City = "City";
            internal const string State = "State";
            internal const string PostalCode = "PostalCode";
            internal const string Phone = "Phone";
            internal const string Email = "Email";
        }
        #endregion

        /// <summary>
        /// The work runs synchronously, and its result is wrapped in an already completed task.
        /// </summary>
        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            return Task.FromResult(Configure(context));
        }

        /// <summary>
        /// Returns true once Setup.ini has been written, along with PatientInfo.npf when a Patient
        /// element exists; a failed clock sync still counts as success. Every other failure writes
        /// an error code through the context and returns false.
        /// </summary>
        private bool Configure(ILorvitorCommandContext context)
        {
            if (string.IsNullOrEmpty(context.Settings.DevicePath))
            {
                context.WriteError(600, "Device path not set.", "");
                return false;
            }

            // The configuration XML named by the /configure argument must exist before anything on
            // the device is touched.
            if (!File.Exists(context.Settings.ConfigureDevicePath))
            {
                context.WriteError(601, "Device path not set.", "");
                return false;
            }

            // All three files sit at the root of the device path.
            string path = Path.Combine(context.Settings.DevicePath, "Device.ini");
            string outputPath = Path.Combine(context.Settings.DevicePath, "Setup.ini");
            string patientInfopath = Path.Combine(context.Settings.DevicePath, "PatientInfo.npf");

            // The known IDs are loaded before parsing so that IDs found in the XML can be compared
            // against them and appended when new.
            LoadOximeterIDs(context);
            LoadEtCO2IDs(context);
            
            ASDBConfiguration configuration = null;
            try
            {
                // ASDBConfiguration needs the firmware version, which is read from [DigitalBoard]
                // Firmware and parsed with System.Version (for example "2.1.0"). A missing file,
                // section or key, or a version that cannot be parsed, leaves configuration null,
                // and the empty catch turns every such case into error 602 below.
                IniModel ini = IniFile.Open(path);
                if (ini.Contains("DigitalBoard") && ini["DigitalBoard"].Contains("Firmware"))
                {
                    string fwversion = ini["DigitalBoard"]["Firmware"].Value;
                    System.Version fw = new System.Version(fwversion);
                    configuration = new ASDBConfiguration(fw);
                }
            }
            catch
            {
            }

            // When this check fails, nothing has been written to the device yet.
            if (configuration == null)
            {
                context.WriteError(602, "Failed to open device.ini on the T3 device", "");
                return false;
            }

            // Any exception in this block that no inner handler catches, such as an XML load
            // failure, reaches the outer catch and is reported as error 612.
            try
            {
                if (configuration != null)
                {
                    string recordingID = string.Empty;
                    
                    // These four recordings are switched on for every configuration; the XML has
                    // no say over them.
                    configuration.RecordSnoringEnvelope = true;
                    configuration.RecordThoraxBelt = true;
                    configuration.RecordAbdomenBelt = true;
                    configuration.RecordGravity = true;
                    
                    // MinValue stands for no scheduled start, and only a DateTime element under
                    // Recording replaces it.
                    DateTime startTime = DateTime.MinValue;

                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external resources referenced from the document are not
                    // fetched while it loads.
                    doc.XmlResolver = null;
                    doc.Load(context.Settings.ConfigureDevicePath);

                    if (doc.DocumentElement[Schema.Configuration] != null)
                    {
                        XmlNode configurationNode = doc.DocumentElement[Schema.Configuration];
                        // The recording ID is required. It becomes the configuration's Hash and is
                        // also stored as the patient record's Notes.
                        if (configurationNode[Schema.RecordingID] != null)
                        {
                            configuration.Hash = configurationNode[Schema.RecordingID].InnerText;
                            recordingID = configuration.Hash;
                        }
                        if (string.IsNullOrEmpty(recordingID))
                        {
                            context.WriteError(603, "There is no recording ID in the configuration file.", "");
                            return false;
                        }
                        // Only the exact text "1" enables snore sound recording; a missing element
                        // or any other value disables it.
                        if (configurationNode[Schema.SnoreSound] != null)
                            configuration.RecordSnoringSounds = configurationNode[Schema.SnoreSound].InnerText == "1";
                        else
                            configuration.RecordSnoringSounds = false;
                        // A Pressure element turns on pressure recording just by being present.
                        // Its value only decides mask pressure: "1" turns it on, and anything
                        // else, such as "0", turns it off.
                        if (configurationNode[Schema.Pressure] != null)
                        {
                            configuration.RecordPressure = true;

                            if (configurationNode[Schema.Pressure].InnerText.ToLower() == "1")
                                configuration.MaskPressure = true;
                            else
                                configuration.MaskPressure = false;
                        }
                        else
                        {
                            configuration.RecordPressure = false;
                            configuration.MaskPressure = false;
                        }

                        // An oximeter ID must be exactly 6 characters long. A valid one enables
                        // oximetry with that Bluetooth serial and, if it is not yet known, is
                        // appended to the stored list, which is saved at once. Without the
                        // element, the oximeter settings stay as ASDBConfiguration set them.
                        if (configurationNode[Schema.Oximeter] != null)
                        {
                            string oximeterID = configurationNode[Schema.Oximeter].InnerText;
                            if (oximeterID.Length == 6)
                            {
                                configuration.OximeterConfiguration.RecordOximetry = true;
                                configuration.OximeterConfiguration.BluetoothSerial = oximeterID;

                                if (!_oximeterIDs.Contains(oximeterID))
                                {
                                    _oximeterIDs.Add(oximeterID);
                                    SaveOximeterIDs(context);
                                }
                            }
                            else
                            {
                                context.WriteError(604, "Invalid oximeter ID, should be 6 letters", "");
                                return false;
                            }
                        }
                        
                        // The EtCO2 ID follows the same rules as the oximeter ID, but with a
                        // required length of 9 characters and error 616.
                        if (configurationNode[Schema.EtCO2] != null)
                        {
                            string etco2ID = configurationNode[Schema.EtCO2].InnerText;
                            if (etco2ID.Length == 9)
                            {
                                configuration.EtCO2Configuration.RecordEtCO2 = true;
                                configuration.EtCO2Configuration.BluetoothSerial = etco2ID;

                                if (!_etCO2IDs.Contains(etco2ID))
                                {
                                    _etCO2IDs.Add(etco2ID);
                                    SaveEtCO2IDs(context);
                                }
                            }
                            else
                            {
                                context.WriteError(616, "Invalid EtCO2 ID, should be 9 letters", "");
                                return false;
                            }
                        }

                        // AdvancedMode is off only for the exact text "0". It is on when the
                        // element is missing or holds any other value, for example "1" or "no".
                        if (configurationNode[Schema.SignalStatus] != null)
                        {
                            configuration.AdvancedMode = !(configurationNode[Schema.SignalStatus].InnerText == "0");
                        }
                        else
                        {
                            configuration.AdvancedMode = true;
                        }

                        // Only Channel elements directly under Configuration are read. A channel
                        // is applied only when Number is "1" or "2" and both Label and Type are
                        // non-empty. A later element with the same number overwrites an earlier
                        // one, and both channels get a fixed sampling rate of 200.
                        XmlNodeList channelList = configurationNode.SelectNodes("./" + Schema.Channel);
                        foreach (XmlNode channelNode in channelList)
                        {
                            string channelNumber = string.Empty;
                            string channelLabel = string.Empty;
                            string channelType = string.Empty;
                            string channelUnit = string.Empty;

                            if (channelNode[Schema.Number] != null)
                                channelNumber = channelNode[Schema.Number].InnerText;
                            if (channelNode[Schema.Label] != null)
                                channelLabel = channelNode[Schema.Label].InnerText;
                            if (channelNode[Schema.Type] != null)
                                channelType = channelNode[Schema.Type].InnerText;
                            if (channelNode[Schema.Unit] != null)
                                channelUnit = channelNode[Schema.Unit].InnerText;

                            if (channelNumber == "1" && !string.IsNullOrEmpty(channelLabel) && !string.IsNullOrEmpty(channelType))
                            {
                                configuration.EXG1Config.RecordEXG = true;
                                configuration.EXG1Config.Label = channelLabel;
                                configuration.EXG1Config.SignalType = SignalType.Parse(channelType);
                                configuration.EXG1Config.SamplingRate = 200;
                            }
                            else if (channelNumber == "2" && !string.IsNullOrEmpty(channelLabel) && !string.IsNullOrEmpty(channelType))
                            {
                                configuration.EXG2Config.RecordEXG = true;
                                configuration.EXG2Config.Label = channelLabel;
                                configuration.EXG2Config.SignalType = SignalType.Parse(channelType);
                                configuration.EXG2Config.SamplingRate = 200;
                            }
                        }

                        // The Recording element is required (error 608). Duration and Nights start
                        // at -1, which means the value was not given.
                        if (configurationNode[Schema.Recording] != null)
                        {
                            XmlNode recordingNode = configurationNode[Schema.Recording];

                            int recordingDuration = -1;
                            int recordingNights = -1;

                            // A Duration that is present but is not an integer is rejected; an
                            // absent one leaves recordingDuration at -1.
                            if (recordingNode[Schema.Duration] != null && !int.TryParse(recordingNode[Schema.Duration].InnerText, out recordingDuration) )
                            {
                                context.WriteError(605, "Recording duration set but is an invalid value", "");
                                return false;
                            }
                            if (recordingNode[Schema.DateTime] != null)
                            {
                                string dateTime = recordingNode[Schema.DateTime].InnerText;
                                // CompactISOAsDateTime converts the text, and the result is
                                // compared with the local current time; a start earlier than now
                                // is rejected with error 606.
                                startTime = dateTime.CompactISOAsDateTime();
                                
                                if (startTime < DateTime.Now)
                                {
                                    context.WriteError(606, "Scheduled time set but is invalid or less than the current time", "");
                                    return false;
                                }
                            }
                            // An unparsable Nights value writes error 607 but processing
                            // continues. TryParse has then set recordingNights to 0, which the
                            // default below raises to 1.
                            if (recordingNode[Schema.Nights] != null && !int.TryParse(recordingNode[Schema.Nights].InnerText, out recordingNights))
                            {
                                context.WriteError(607, "Number of nights set but is an invalid value", "");
                            }
                            // Duration is multiplied by 3600, so 8 becomes 28800; zero, negative
                            // or missing values leave RecordingDuration unchanged.
                            if (recordingDuration > 0)
                                configuration.RecordingDuration = recordingDuration * 3600;
                            // The number of nights is applied only together with a scheduled
                            // start, and defaults to 1. For example, DateTime given with Nights
                            // missing goes from -1 to 1, while Nights given without DateTime is
                            // ignored.
                            if (startTime > DateTime.MinValue)
                            {
                                if (recordingNights <= 0)
                                    recordingNights = 1;
                                configuration.StartTime = startTime;
                                configuration.NumberOfNights = recordingNights;
                            }
                        }
                        else
                        {
                            context.WriteError(608, "No recording information found in the XML file", "");
                            return false;
                        }
                    }
                    else
                    {
                        context.WriteError(608, "Configuration node not present in the XML configuration file", "");
                        return false;
                    }

                    // Old recording files on the device are deleted only after every check above
                    // has passed, so a rejected configuration leaves the device's files as they
                    // were. Files that cannot be deleted, and a folder that cannot be listed, are
                    // ignored.
                    try
                    {
                        List<string> files = new List<string>();
                        files.AddRange(Directory.GetFiles(context.Settings.DevicePath, "*.ndf"));
                        files.AddRange(Directory.GetFiles(context.Settings.DevicePath, "*.nif"));
                        files.AddRange(Directory.GetFiles(context.Settings.DevicePath, "*.naf"));
                        // *.npf is among the deleted patterns, so PatientInfo.npf has to be
                        // written after this step.
                        files.AddRange(Directory.GetFiles(context.Settings.DevicePath, "*.npf"));
                        files.AddRange(Directory.GetFiles(context.Settings.DevicePath, "*.nsf"));
                        files.AddRange(Directory.GetFiles(context.Settings.DevicePath, "*.txt"));

                        foreach (string file in files)
                        {
                            try
                            {
                                File.Delete(file);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Setup.ini holds the configuration's ToString text, written as ASCII over
                        // any existing file.
                        File.WriteAllText(outputPath, configuration.ToString(), Encoding.ASCII);
                    }
                    catch
                    {
                        context.WriteError(610, "Failed to write setup ini file to " + context.Settings.DevicePath, "");
                        return false;
                    }
                    
                    // Patient is looked up under the document root, not under Configuration, and
                    // is optional. When it is present, a failure to write it fails the whole
                    // command, even though Setup.ini is already on the device.
                    if (doc.DocumentElement[Schema.Patient] != null)
                    {
                        XmlNode patientNode = doc.DocumentElement[Schema.Patient];
                        if (!ExportPatientinfo(patientNode, patientInfopath, recordingID, context))
                            return false;
                    }

                    
                    // For the clock sync, the command file is built in a fresh temporary folder
                    // and copied onto the device as command.ncf, overwriting any existing one.
                    // After a 100 ms pause, both copies and the temporary folder are removed. A
                    // failure here is reported as error 611, but the command still returns true.
                    try
                    {
                        string path1 = PathInfo.CreateTempPath();
                        // the scheduled start is in Setup.ini's header; the config command carries the clock only
                        A1ConfigCommand command = new A1ConfigCommand(DateTime.Now);
                        string filename = Path.Combine(path1, "command.ncf");
                        File.WriteAllText(filename, command.GetCommandString(), Encoding.ASCII);
                        string filenamecommand = Path.Combine(context.Settings.DevicePath, "command.ncf");
                        File.Copy(filename, filenamecommand, true);
                        System.Threading.Thread.Sleep(100);
                        File.Delete(filenamecommand);
                        File.Delete(filename);
                        
                        Directory.Delete(path1);
                    }
                    catch (Exception )
                    {
                        context.WriteError(611, "Failed to sync device time, not critical", "");
                    }
                }
            }
            catch
            {
                context.WriteError(612, "Failed to load xml configuration file, invalid xml structure", "");
                return false;
            }

            return true;
        }

        #region Oximeter IDs

        /// <summary>
        /// IDs seen in configuration files, kept in application settings; oximeter IDs are 6
        /// characters long and EtCO2 IDs 9.
        /// </summary>
        List<string> _oximeterIDs = new List<string>();
        List<string> _etCO2IDs = new List<string>();

        /// <summary>
        /// Splits the stored value on ';' and keeps only parts exactly 6 characters long, so the
        /// empty part after the trailing separator written by SaveOximeterIDs is dropped:
        /// "ABC123;DEF456;" yields two IDs.
        /// </summary>
        private void LoadOximeterIDs(ILorvitorCommandContext context)
        {
            string ids = context.Application.Settings.GetStringValue("LorvitorOximeterIDs", string.Empty);
            string[] parts = ids.Split(';');
            foreach (string id in parts)
            {
                if (id.Length == 6)
                {
                    _oximeterIDs.Add(id);
                }
            }
        }

        /// <summary>
        /// Works like LoadOximeterIDs, but reads the LorvitorEtCO2IDs setting and keeps parts 9
        /// characters long.
        /// </summary>
        private void LoadEtCO2IDs(ILorvitorCommandContext context)
        {
            string ids = context.Application.Settings.GetStringValue("LorvitorEtCO2IDs", string.Empty);
            string[] parts = ids.Split(';');
            foreach (string id in parts)
            {
                if (id.Length == 9)
                {
                    _etCO2IDs.Add(id);
                }
            }
        }

        /// <summary>
        /// Writes every ID followed by ';' (two IDs give "ID1;ID2;") and saves the application
        /// settings at once.
        /// </summary>
        private void SaveEtCO2IDs(ILorvitorCommandContext context)
        {
            StringBuilder builder = new StringBuilder();
            foreach (string id in _etCO2IDs)
            {
                builder.Append(id);
                builder.Append(";");
            }
            context.Application.Settings.SetStringValue("LorvitorEtCO2IDs", builder.ToString());
            context.Application.Settings.SaveSettings();
        }

        /// <summary>
        /// Uses the same format as SaveEtCO2IDs, stored under LorvitorOximeterIDs.
        /// </summary>
        private void SaveOximeterIDs(ILorvitorCommandContext context)
        {
            StringBuilder builder = new StringBuilder();
            foreach (string id in _oximeterIDs)
            {
                builder.Append(id);
                builder.Append(";");
            }
            context.Application.Settings.SetStringValue("LorvitorOximeterIDs", builder.ToString());
            context.Application.Settings.SaveSettings();
        }

        #endregion

        /// <summary>
        /// Builds a SubjectInfo from the Patient element's children and serialises it with
        /// XmlSerializer. The XML text is then encrypted with Rijndael through Cryptographer, using
        /// a fixed key string, and written to PatientInfo.npf. Elements that are missing leave the
        /// SubjectInfo defaults in place.
        /// </summary>
        private static bool ExportPatientinfo(XmlNode patientNode, string patientInfopath, string recID, ILorvitorCommandContext context)
        {
            if (patientNode == null)
            {
                context.WriteError(613, "Patient information not found in the configuration xml file", "");
                return false;
            }

            SubjectInfo info = new SubjectInfo();

            if (patientNode[Schema.Name] != null)
                info.SetFullName(patientNode[Schema.Name].InnerText);
            if (patientNode[Schema.ID] != null)
                info.ID = patientNode[Schema.ID].InnerText;
            if (patientNode[Schema.Gender] != null)
            {
                string gender = patientNode[Schema.Gender].InnerText.ToLower();
                // The first letter after lowercasing decides: "Male" or "m" gives Male, "F" gives
                // Female, and anything else, including an empty value, gives Unknown.
                info.Gender = (gender.StartsWith("m") ? GenderType.Male : ( (gender.StartsWith("f")) ? GenderType.Female : GenderType.Unknown ));
            }
            if (patientNode[Schema.DOB] != null)
            {
                DateTime dob;
                string dobValue = patientNode[Schema.DOB].InnerText;
                // DateTime.TryParse is tried first with the current culture; if it fails, the
                // compact ISO conversion is tried, and if that throws too, the date of birth stays
                // unset.
                if (DateTime.TryParse(dobValue, out dob))
                {
                    info.DateOfBirth = dob;
                }
                else
                {
                    try
                    {
                        DateTime dobAlt = dobValue.CompactISOAsDateTime();
                        info.DateOfBirth = dobAlt;
                    }
                    catch
                    {
                    }
                }
            }
            if (patientNode[Schema.Height] != null)
            {
                // Height is taken only when unit is "cm" in any case and the text parses as a
                // number, and it is stored divided by 100: 180 becomes 1.8. Any other unit is
                // ignored.
                XmlAttribute unit = patientNode[Schema.Height].Attributes["unit"];
                double height = 0;
                if (unit != null && unit.InnerText.ToLower() == "cm" && double.TryParse(patientNode[Schema.Height].InnerText, out height))
                {
                    info.Height = height / 100.0;
                }
            }
            if (patientNode[Schema.Weight] != null)
            {
                // Weight is taken only when unit is "kg" in any case; any other unit, or text that
                // does not parse, leaves it unset.
                XmlAttribute unit = patientNode[Schema.Weight].Attributes["unit"];
                double weight = 0;
                if (unit != null && unit.InnerText.ToLower() == "kg" && double.TryParse(patientNode[Schema.Weight].InnerText, out weight))
                {
                    info.Weight = weight;
                }
            }

            if (patientNode[Schema.SocialSecurityNumber] != null)
                info.SocialSecurity = patientNode[Schema.SocialSecurityNumber].InnerText;
            if (patientNode[Schema.Address] != null)
                info.Address = patientNode[Schema.Address].InnerText;
            if (patientNode[Schema.City] != null)
                info.City = patientNode[Schema.City].InnerText;
            if (patientNode[Schema.State] != null)
                info.State = patientNode[Schema.State].InnerText;
            if (patientNode[Schema.PostalCode] != null)
                info.PostalCode = patientNode[Schema.PostalCode].InnerText;
            if (patientNode[Schema.Phone] != null)
                info.Phone = patientNode[Schema.Phone].InnerText;
            if (patientNode[Schema.Email] != null)
                info.Email = patientNode[Schema.Email].InnerText;

            info.Notes = recID;
            
            try
            {
                // Any failure while serialising, encrypting or writing is reported as error 614.
                // The file holds only the string returned by EncryptRijndael.
                XmlSerializer serializer = new XmlSerializer(typeof(SubjectInfo));
                StringWriter writer = new StringWriter();
                serializer.Serialize(writer, info);
                File.WriteAllText(patientInfopath, Cryptographer.EncryptRijndael(writer.GetStringBuilder().ToString(), "FILE_FORMAT_KEY_PLACEHOLDER"));
            }
            catch
            {
                context.WriteError(614, "Failed to write PatientInfo.npf file to the T3 device", "");
                return false;
            }

            return true;
        }
    }
}
