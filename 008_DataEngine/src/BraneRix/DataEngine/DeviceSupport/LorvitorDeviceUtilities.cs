/*
 * Reads firmware and setup-file version numbers, builds channel and serial-port templates with
 * fixed names, units, sampling rates and scales, and writes configuration lines for them into a
 * caller's StringBuilder. The factory methods produce ChannelTemplate and SPPTemplate objects that
 * the Append methods format, one line per channel, file forward or reference. The custom property
 * written by CreateChannelTemplateWithCustomValue is the one AppendChannelSummary looks for.
 * CopyConfigurationFilesToDevice gzips three workspace texts into a temp folder and hands each
 * written file to the device. The class has no fields, so calls share no state and may come in any
 * order.
 */
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.Cryptography;
using System;
using System.Drawing.Drawing2D;
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport
{
    public static class LorvitorDeviceUtilities
    {
        /// <summary>
        /// Maps firmware to a small format number. It returns -1 for a null device, an empty or
        /// unparsable firmware string, or any exception, and 666 for one device ID whatever the
        /// firmware. Otherwise it returns 3, lowered for the other matched ID to 1 below
        /// Version_T3LegacyOld and to 2 below Version_T3LegacyNew.
        /// </summary>
        public static int GetVersionFromDevice(IDevice device)
        {
            if (device == null)
            {
                return -1;
            }
            try
            {
                Version version = new Version(1, 0, 0);
                int result = 3;
                string s = device.DeviceInfo.FirwareVersion;
                if (string.IsNullOrEmpty(s))
                {
                    return -1;
                }
                // Trailing '+' marks are dropped because Version.TryParse rejects them: "2.4.1+"
                // becomes "2.4.1" and parses, while "2.4+beta" is unchanged, fails, and yields -1.
                s = s.TrimEnd(new char[]
				{
					'+'
				});
                if (!Version.TryParse(s, out version))
                {
                    return -1;
                }
                if (device.ID == StringTable.GetString(-1347864522))
                {
                    // The Old threshold is tested first, so a version under both limits yields 1,
                    // not 2; versions at or above Version_T3LegacyNew keep 3.
                    if (version < LorvitorDeviceConstants.Version_T3LegacyOld)
                    {
                        result = 1;
                    }
                    else if (version < LorvitorDeviceConstants.Version_T3LegacyNew)
                    {
                        result = 2;
                    }
                }
                else if (device.ID == StringTable.GetString(-1347864560))
                {
                    result = 666;
                }
                return result;
            }
            catch
            {
            }
            // Reached only when the try block threw; the exception is discarded and reported as
            // -1.
            return -1;
        }

        /// <summary>
        /// Returns 3 when there is no non-blank line or the first one lacks the expected prefix,
        /// the parsed integer when the first ';'-separated field after the marker is numeric, and 2
        /// when it is not; a null configuration throws.
        /// </summary>
        public static int GetVersionFromSetupFile(string configuration, string deviceType)
        {
            // Splitting on both CR and LF with RemoveEmptyEntries leaves no blank entries for
            // "\r\n" endings and skips leading blank lines, so array[0] is the first line with
            // text.
            string[] array = configuration.Split(new char[]
			{
				'\n',
				'\r'
			}, StringSplitOptions.RemoveEmptyEntries);
            if (array.Length <= 0 || !array[0].StartsWith(StringTable.GetString(-1347877869)))
            {
                return 3;
            }
            // The text starts one character past where the marker begins: a marker at index 5
            // gives the text from index 6, and "4;x" there returns 4. A missing marker makes
            // IndexOf -1, so the whole line is split.
            string[] array2 = array[0].Substring(array[0].IndexOf(StringTable.GetString(-1347864563)) + 1).Split(new char[]
			{
				';'
			});
            if (array2.Length <= 0)
            {
                return 3;
            }
            int result;
            if (!int.TryParse(array2[0], out result))
            {
                return 2;
            }
            return result;
        }

        /// <summary>
        /// Returns one table string for 2, another for 1, and a third for any other value,
        /// including 0 and negatives.
        /// </summary>
        public static string GetBatteryTypeString(int batteryType)
        {
            if (batteryType == 2)
            {
                return StringTable.GetString(-1347864331);
            }
            if (batteryType != 1)
            {
                return StringTable.GetString(-1347864338);
            }
            return StringTable.GetString(-1347864349);
        }

        /// <summary>
        /// Writes name, label, type, rounded sampling rate and unit, then ends the line with
        /// exactly one of these: the custom property after a prefix, a respiratory marker, or
        /// nothing.
        /// </summary>
        internal static void AppendChannelSummary(StringBuilder builder, ChannelTemplate template)
        {
            // Math.Round rounds halves to even, so 2.5 is written as 2 and 3.5 as 4 before the
            // format string applies.
            builder.Append(string.Format(StringTable.GetString(-1347864355), new object[]
			{
				template.Name,
				template.Label,
				template.Type,
				Math.Round(template.SamplingRate).ToString(StringTable.GetString(-1347864393)),
				template.Unit
			}));
            // The custom property wins over IsRespiratory, so a respiratory channel that has the
            // property shows only the property text; templates from
            // CreateChannelTemplateWithCustomValue carry this key.
            if (template.CustomProperties.ValueExists(StringTable.GetString(-1347864416)))
            {
                builder.AppendLine(StringTable.GetString(-1347877175) + template.CustomProperties.GetString(StringTable.GetString(-1347864416), string.Empty));
                return;
            }
            if (template.IsRespiratory)
            {
                builder.AppendLine(StringTable.GetString(-1347864401));
                return;
            }
            builder.AppendLine();
        }

        /// <summary>
        /// Uses the same leading fields as AppendChannelSummary, but the sampling rate is written
        /// unrounded with invariant culture, so 75.5 appears as "75.5" on every locale where the
        /// summary would show 76. A null template writes nothing.
        /// </summary>
        public static void AppendChannelTemplateV3(StringBuilder builder, ChannelTemplate ct)
        {
            if (ct == null)
            {
                return;
            }
            builder.Append(string.Format(StringTable.GetString(-1347864355), new object[]
			{
				ct.Name,
				ct.Label,
				ct.Type,
				ct.SamplingRate.ToString(System.Globalization.CultureInfo.InvariantCulture),
				ct.Unit
			}));
            // The DC/AC text is added only for bipolar channels whose name has the table prefix;
            // other channels skip it even when IsDC is set.
            if (ct.Name.StartsWith(StringTable.GetString(-1347864421)) && ct.IsBipolar)
            {
                builder.Append(string.Format(StringTable.GetString(-1347864444), ct.IsDC ? StringTable.GetString(-1347864200) : StringTable.GetString(-1347864433)));
            }
            // Battery gets one label and every other non-None source gets the second, followed by
            // the value from Utilities.DoubleValueToString.
            if (ct.ExternalPowerType != SensorPowerSourceType.None)
            {
                builder.Append(string.Format(StringTable.GetString(-1347864222), ct.ExternalPowerType == SensorPowerSourceType.Battery ? StringTable.GetString(-1347864230) : StringTable.GetString(-1347864239), Utilities.DoubleValueToString(ct.ExternalPowerValue)));
            }
            builder.AppendLine();
        }

        internal static void AppendChannelImpedance(StringBuilder builder, ChannelTemplate template)
        {
            builder.AppendLine(string.Format(StringTable.GetString(-1347864253), template.Name, template.Label, template.Type, Strings.Impedance));
        }

        /// <summary>
        /// Writes one line of twelve fields. A PullDataCommandRate of zero or below becomes an
        /// empty field, and BaudRate, Parity, StopBits and flow control are not part of this line.
        /// </summary>
        internal static void AppendSppTemplate(StringBuilder builder, SPPTemplate template)
        {
            builder.AppendLine(string.Format(StringTable.GetString(-1347864281), new object[]
			{
				template.Name,
				template.DeviceID,
				template.BluetoothID,
				template.PinNumber,
				template.TimeStamp,
				template.StartCommand,
				template.StartCommandAck,
				template.StopCommand,
				template.StopCommandAck,
				template.PullDataCommand,
				template.PullDataCommandAck,
				(template.PullDataCommandRate > 0) ? template.PullDataCommandRate.ToString() : string.Empty
			}));
        }

        /// <summary>
        /// None gives 0 and Two gives 2; One and OnePointFive both give 1 because only None and Two
        /// are tested.
        /// </summary>
        internal static int StopBitsToCount(System.IO.Ports.StopBits stopBitsValue)
        {
            int result = 1;
            System.IO.Ports.StopBits stopBits = stopBitsValue;
            if (stopBits != System.IO.Ports.StopBits.None)
            {
                if (stopBits == System.IO.Ports.StopBits.Two)
                {
                    result = 2;
                }
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Each Get...Channel call returns a new template; nasal pressure samples at 200 with a
        /// scale one tenth of the mask pressure scale.
        /// </summary>
        public static ChannelTemplate GetPressureChannel()
        {
            return LorvitorDeviceUtilities.CreateChannelTemplate(StringTable.GetString(-1347877528), Strings.Label_NasalPressure, StringTable.GetString(-1347864065), SignalTypes.CannulaPressure, 200.0, 0.00038147);
        }

        public static ChannelTemplate GetMaskPressureChannel()
        {
            return LorvitorDeviceUtilities.CreateChannelTemplate(StringTable.GetString(-1347877515), Strings.Label_MaskPressure, StringTable.GetString(-1347864065), SignalTypes.MaskPressure, 200.0, 0.0038147);
        }

        public static ChannelTemplate GetSnoreChannel()
        {
            return LorvitorDeviceUtilities.CreateChannelTemplate(StringTable.GetString(-1347877714), Strings.Label_AudioVolume, string.Empty, SignalTypes.AudioVolume, 20.0, 5.7363E-07);
        }

        public static ChannelTemplate GetAbdomenChannel()
        {
            return LorvitorDeviceUtilities.CreateChannelTemplate(StringTable.GetString(-1347877728), Strings.Label_Abdomen, StringTable.GetString(-1347864085), SignalTypes.AbdomenBeltAC, 20.0, 2.44140625E-07);
        }

        public static ChannelTemplate GetThoraxChannel()
        {
            return LorvitorDeviceUtilities.CreateChannelTemplate(StringTable.GetString(-1347876343), Strings.Label_Thorax, StringTable.GetString(-1347864085), SignalTypes.ThoraxBeltAC, 20.0, 2.44140625E-07);
        }

        public static ChannelTemplate GetAudioChannel()
        {
            // Shares name and label with GetAudioVolumesChannel and differs only in rate and
            // scale: 8000 with 1.0 here, and 20 with 5.7363E-07 there, which are the snore
            // channel's values.
            return LorvitorDeviceUtilities.CreateChannelTemplate(StringTable.GetString(-1347876210), Strings.Label_Audio, string.Empty, SignalTypes.Audio, 8000.0, 1.0);
        }

        public static ChannelTemplate GetAudioVolumesChannel()
        {
            return LorvitorDeviceUtilities.CreateChannelTemplate(StringTable.GetString(-1347876210), Strings.Label_Audio, string.Empty, SignalTypes.Audio, 20.0, 5.7363E-07);
        }

        public static ChannelTemplate GetAxisXChannel()
        {
            return LorvitorDeviceUtilities.CreateChannelTemplate(StringTable.GetString(-1347877651), Strings.Label_XAxis, StringTable.GetString(-1347864109), SignalTypes.Gravity_X, 10.0, 0.0009765625);
        }

        public static ChannelTemplate GetAxisYChannel()
        {
            return LorvitorDeviceUtilities.CreateChannelTemplate(StringTable.GetString(-1347877666), Strings.Label_YAxis, StringTable.GetString(-1347864109), SignalTypes.Gravity_Y, 10.0, 0.0009765625);
        }

        public static ChannelTemplate GetAxisZChannel()
        {
            return LorvitorDeviceUtilities.CreateChannelTemplate(StringTable.GetString(-1347877681), Strings.Label_ZAxis, StringTable.GetString(-1347864109), SignalTypes.Gravity_Z, 10.0, 0.0009765625);
        }

        /// <summary>
        /// Each of the four channels stores btSerial under the custom key that AppendChannelSummary
        /// prints. SpO2, SpO2BB and pulse sample at 3 and pleth at 75, and no Scale is set, so
        /// ChannelTemplate's default stays.
        /// </summary>
        public static ChannelTemplate[] GetOximeterChannels(string btSerial)
        {
            var list = new System.Collections.Generic.List<ChannelTemplate>();
            list.Add(LorvitorDeviceUtilities.CreateChannelTemplateWithCustomValue(StringTable.GetString(-1347877423), Strings.Label_SpO2, StringTable.GetString(-1347864473), SignalTypes.Saturation, 3.0, btSerial));
            list.Add(LorvitorDeviceUtilities.CreateChannelTemplateWithCustomValue(StringTable.GetString(-1347864101), Strings.Label_SpO2BB, StringTable.GetString(-1347864473), SignalTypes.SaturationBB, 3.0, btSerial));
            list.Add(LorvitorDeviceUtilities.CreateChannelTemplateWithCustomValue(StringTable.GetString(-1347877412), Strings.Label_Pulse, StringTable.GetString(-1347864120), SignalTypes.Pulse, 3.0, btSerial));
            list.Add(LorvitorDeviceUtilities.CreateChannelTemplateWithCustomValue(StringTable.GetString(-1347877432), Strings.Label_Pleth, string.Empty, SignalTypes.Pleth, 75.0, btSerial));
            return list.ToArray();
        }

        /// <summary>
        /// Three channels at rate 4 that, like the oximeter set, carry btSerial as their custom
        /// value.
        /// </summary>
        public static ChannelTemplate[] GetRespSenseChannels(string btSerial)
        {
            var list = new System.Collections.Generic.List<ChannelTemplate>();
            list.Add(LorvitorDeviceUtilities.CreateChannelTemplateWithCustomValue(StringTable.GetString(-1347877452), Strings.Label_EtCO2, StringTable.GetString(-1347864142), SignalTypes.EtCO2, 4.0, btSerial));
            list.Add(LorvitorDeviceUtilities.CreateChannelTemplateWithCustomValue(StringTable.GetString(-1347877469), Strings.Label_RespRate, StringTable.GetString(-1347864131), SignalTypes.EtCO2_RR, 4.0, btSerial));
            list.Add(LorvitorDeviceUtilities.CreateChannelTemplateWithCustomValue(StringTable.GetString(-1347877486), Strings.Label_CO2Waveform, StringTable.GetString(-1347864142), SignalTypes.EtCO2_Waveform, 4.0, btSerial));
            return list.ToArray();
        }

        /// <summary>
        /// Returns six fresh templates in a fixed order (abdomen, thorax, snore, then the X, Y and
        /// Z axes), so callers that index the array depend on this order.
        /// </summary>
        public static ChannelTemplate[] GetStandardChannels()
        {
            var list = new System.Collections.Generic.List<ChannelTemplate>();
            list.Add(LorvitorDeviceUtilities.GetAbdomenChannel());
            list.Add(LorvitorDeviceUtilities.GetThoraxChannel());
            list.Add(LorvitorDeviceUtilities.GetSnoreChannel());
            list.Add(LorvitorDeviceUtilities.GetAxisXChannel());
            list.Add(LorvitorDeviceUtilities.GetAxisYChannel());
            list.Add(LorvitorDeviceUtilities.GetAxisZChannel());
            return list.ToArray();
        }

        internal static ChannelTemplate CreateChannelTemplate(string name, string label, string unit, SignalType type, double samplingRate, double scale)
        {
            return new ChannelTemplate
            {
                Name = name,
                Label = label,
                Type = type,
                Unit = unit,
                Scale = scale,
                SamplingRate = samplingRate
            };
        }

        /// <summary>
        /// Unlike CreateChannelTemplate, this sets no Scale, and it stores customValue under the
        /// same table key that AppendChannelSummary checks.
        /// </summary>
        internal static ChannelTemplate CreateChannelTemplateWithCustomValue(string name, string label, string unit, SignalType type, double samplingRate, string customValue)
        {
            ChannelTemplate template = new ChannelTemplate
            {
                Name = name,
                Label = label,
                Type = type,
                Unit = unit,
                SamplingRate = samplingRate
            };
            template.CustomProperties[StringTable.GetString(-1347864416)] = customValue;
            return template;
        }

        /// <summary>
        /// IsRespiratory is the inverse of hpFilter, so passing false makes AppendChannelSummary
        /// add its respiratory marker unless a custom property is present.
        /// </summary>
        public static ChannelTemplate CreateExGChannel(int index, string label, string unit, SignalType type, double samplingRate, double scale, bool hpFilter)
        {
            return new ChannelTemplate
            {
                Name = string.Format(StringTable.GetString(-1347864153), index),
                SamplingRate = samplingRate,
                Scale = scale,
                Type = type,
                Unit = unit,
                Label = label,
                IsRespiratory = !hpFilter
            };
        }

        /// <summary>
        /// repeatCommand and repeatInterval become PullDataCommand and PullDataCommandRate;
        /// AppendSppTemplate prints the rate only when it is above zero.
        /// </summary>
        public static SPPTemplate CreateSPPChannel(int index, string deviceId, string deviceSerial, int baudRate, int dataSize, System.IO.Ports.Parity parity, System.IO.Ports.StopBits stopbits, SPPTemplate.FlowControl flowControl, string startCommand, string stopCommand, string repeatCommand, int repeatInterval)
        {
            return new SPPTemplate
            {
                Name = string.Format(StringTable.GetString(-1347864172), index),
                DeviceID = deviceId,
                DeviceSerial = deviceSerial,
                BaudRate = baudRate,
                DataSize = dataSize,
                Parity = parity,
                StopBits = stopbits,
                Flowcontrol = flowControl,
                StartCommand = startCommand,
                StopCommand = stopCommand,
                PullDataCommand = repeatCommand,
                PullDataCommandRate = repeatInterval
            };
        }

        /// <summary>
        /// FileName follows after ';' only when DeviceFileName is non-empty and differs under
        /// ordinal, case-sensitive comparison. "A.BIN" with "a.bin" ends the line in
        /// "=A.BIN;a.bin"; equal names end it in "=A.BIN".
        /// </summary>
        public static void AppendFileForward(StringBuilder builder, FileTemplate file)
        {
            builder.Append(StringTable.GetString(-1347864191));
            builder.Append('=');
            builder.Append(file.DeviceFileName);
            if (!string.IsNullOrEmpty(file.DeviceFileName) && file.DeviceFileName != file.FileName)
            {
                builder.Append(';');
                builder.Append(file.FileName);
            }
            builder.AppendLine();
        }

        /// <summary>
        /// Channels C3 and M2 give "Name=C3;M2". TrimEnd strips every trailing ';', so C3 with an
        /// empty last name gives "Name=C3". A Count of 0 writes nothing, not even a line break.
        /// </summary>
        public static void AppendReference(ReferenceTemplate reference, StringBuilder builder)
        {
            if (reference.Count == 0)
            {
                return;
            }
            builder.Append(reference.Name);
            builder.Append('=');
            StringBuilder stringBuilder = new StringBuilder();
            foreach (string current in reference.Channels)
            {
                stringBuilder.Append(current);
                stringBuilder.Append(';');
            }
            builder.AppendLine(stringBuilder.ToString().TrimEnd(new char[]
			{
				';'
			}));
        }

        internal static void ReserveBuilderSpace(StringBuilder builder)
        {
        }

        /// <summary>
        /// Returns -1 when the case-insensitive table regex does not match. A failed int.TryParse
        /// sets result to 0, so a match whose named group is not an integer returns 0, not -1.
        /// </summary>
        public static int GetIndexFromFile(string fileName)
        {
            var match = System.Text.RegularExpressions.Regex.Match(fileName, StringTable.GetString(-1347863949), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            int result = -1;
            if (!match.Success)
            {
                return result;
            }
            string value = match.Groups[StringTable.GetString(-1347863980)].Value;
            int.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Wraps the raw ToXML output of each template for deviceId in one root element, and for
        /// one device ID it also adds the templates of a second ID afterwards. WriteRaw does not
        /// check its input, so each template must give well-formed XML, and the StringWriter target
        /// makes the declaration say utf-16.
        /// </summary>
        private static string BuildRecordingTemplatesXml(IRecordingTemplates templates, string deviceId)
        {
            var stringWriter = new System.IO.StringWriter();
            var xmlTextWriter = new System.Xml.XmlTextWriter(stringWriter);
            xmlTextWriter.WriteStartDocument();
            xmlTextWriter.WriteStartElement(StringTable.GetString(-1347864000));
            foreach (RecordingTemplate current in templates.FindForDevice(deviceId))
            {
                xmlTextWriter.WriteRaw(current.ToXML());
            }
            if (deviceId == StringTable.GetString(-1347864007))
            {
                foreach (RecordingTemplate current2 in templates.FindForDevice(StringTable.GetString(-1347864045)))
                {
                    xmlTextWriter.WriteRaw(current2.ToXML());
                }
            }
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndDocument();
            return stringWriter.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Same shape as the recording-templates XML: one root holding each sensor's raw XML in
        /// enumeration order.
        /// </summary>
        private static string BuildSensorsXml(ISensors sensors)
        {
            var stringWriter = new System.IO.StringWriter();
            var xmlTextWriter = new System.Xml.XmlTextWriter(stringWriter);
            xmlTextWriter.WriteStartDocument();
            xmlTextWriter.WriteStartElement(StringTable.GetString(-1347863821));
            foreach (ISensor current in sensors.Items)
            {
                xmlTextWriter.WriteRaw(current.ToXML());
            }
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndDocument();
            return stringWriter.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Nests the procedures as root &gt; procedure (name, then steps) &gt; step (ID, step text,
        /// result, channels). The channels element appears only when Channels is non-null and
        /// non-empty.
        /// </summary>
        private static string BuildBioCalibrationXml(IWorkspace workspace)
        {
            var bioCalibrationManager = new BraneRix.DataEngine.BioCalibration.BioCalibrationManager(workspace.Application.LocalData, workspace.Application.GlobalData);
            var stringWriter = new System.IO.StringWriter();
            var xmlTextWriter = new System.Xml.XmlTextWriter(stringWriter);
            xmlTextWriter.WriteStartDocument();
            xmlTextWriter.WriteStartElement(StringTable.GetString(-1347863839));
            foreach (BraneRix.DataEngine.BioCalibration.BioCalibrationProcedure current in bioCalibrationManager.LoadProcedures())
            {
                BraneRix.DataEngine.BioCalibration.BioCalibrationStep[] stepsForProcedure = bioCalibrationManager.GetStepsForProcedure(current);
                xmlTextWriter.WriteStartElement(StringTable.GetString(-1347863854));
                xmlTextWriter.WriteElementString(StringTable.GetString(-1347876482), current.Name);
                BraneRix.DataEngine.BioCalibration.BioCalibrationStep[] array = stepsForProcedure;
                for (int i = 0; i < array.Length; i++)
                {
                    BraneRix.DataEngine.BioCalibration.BioCalibrationStep bioCalibrationStep = array[i];
                    xmlTextWriter.WriteStartElement(StringTable.GetString(-1347863870));
                    xmlTextWriter.WriteElementString(StringTable.GetString(-1347873060), bioCalibrationStep.ID);
                    xmlTextWriter.WriteElementString(StringTable.GetString(-1347863859), bioCalibrationStep.Step);
                    xmlTextWriter.WriteElementString(StringTable.GetString(-1347863878), bioCalibrationStep.Result);
                    if (bioCalibrationStep.Channels != null && bioCalibrationStep.Channels.Length > 0)
                    {
                        xmlTextWriter.WriteStartElement(StringTable.GetString(-1347863897));
                        string[] channels = bioCalibrationStep.Channels;
                        for (int j = 0; j < channels.Length; j++)
                        {
                            string text = channels[j];
                            xmlTextWriter.WriteElementString(StringTable.GetString(-1347863914), text);
                        }
                        xmlTextWriter.WriteEndElement();
                    }
                    xmlTextWriter.WriteEndElement();
                }
                xmlTextWriter.WriteEndElement();
            }
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndDocument();
            return stringWriter.GetStringBuilder().ToString();
        }

        /// <summary>
        /// The three providers run one at a time inside the loop; each text is gzipped, written
        /// under its key in a temp folder, and copied to the device config. Any exception ends the
        /// loop and is discarded, so files after the failing one are not sent and the caller sees
        /// no error.
        /// </summary>
        public static void CopyConfigurationFilesToDevice(IWorkspace workspace, IDownloadDevice downloadableDevice)
        {
            var dictionary = new System.Collections.Generic.Dictionary<string, System.Func<string>>();
            dictionary.Add(StringTable.GetString(-1347863932), () => workspace.GetDeviceConfigurationFileContents());
            dictionary.Add(StringTable.GetString(-1347863691), () => workspace.GetExcludedSignalsContents());
            dictionary.Add(StringTable.GetString(-1347863706), () => workspace.GetProtocolsAndDiagnosesContents());
            System.Collections.Generic.Dictionary<string, System.Func<string>> dictionary2 = dictionary;
            string tempFolder = PathInfo.CreateTempPath();
            try
            {
                foreach (System.Collections.Generic.KeyValuePair<string, System.Func<string>> current in dictionary2)
                {
                    LorvitorDeviceUtilities.CopyBytesToDevice(LorvitorDeviceUtilities.Compress(current.Value()), System.IO.Path.Combine(tempFolder, current.Key), downloadableDevice);
                }
            }
            catch
            {
            }
        }

        private static byte[] Compress(string text)
        {
            byte[] result;
            using (var memoryStream = new System.IO.MemoryStream())
            {
                using (var gZipStream = new System.IO.Compression.GZipStream(memoryStream, System.IO.Compression.CompressionMode.Compress))
                {
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
                    gZipStream.Write(bytes, 0, bytes.Length);
                    gZipStream.Flush();
                }
                // ToArray is read only after the GZipStream is disposed, because disposing writes
                // the final block and the gzip trailer; reading inside the inner using would give
                // a truncated archive.
                result = memoryStream.ToArray();
            }
            return result;
        }

        /// <summary>
        /// FileMode.CreateNew throws IOException if the path exists, so each name can be written
        /// only once per folder; the device receives the file under its bare name.
        /// </summary>
        private static void CopyBytesToDevice(byte[] data, string filePath, IDownloadDevice device)
        {
            using (var fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.CreateNew, System.IO.FileAccess.ReadWrite))
            {
                fileStream.Write(data, 0, data.Length);
            }
            device.CopyFileToConfig(filePath, System.IO.Path.GetFileName(filePath), false);
        }
    }
}
