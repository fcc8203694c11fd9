/*
 * Reads the binary header of intermediate recording files (".intw") and turns its channel
 * descriptions into a RecordingTemplate, adding an audio channel when a ".int" file is present.
 * GetRecordingTemplate drives the flow: AddHeaderChannels opens the first readable ".intw" file,
 * LoadHeader walks its tag/length/value fields, and ParseChannel decodes each channel block into a
 * LorvitorSignalInfo that becomes a ChannelTemplate. AddAudioChannel then reuses the RecordingID
 * set by the header step, so it must run second. Channel types not found among a fixed list of
 * known signal names are then replaced by the closest known name of the same length. Separate
 * helpers read only the start time, from one file or from the earliest file in a device folder.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;

#endregion

namespace BraneRix.DataEngine.FileFormat
{
    /// <summary>
    /// Stateless loader; every member is static or a nested data class, so calls share nothing but
    /// the RecordingTemplate passed between them.
    /// </summary>
    public class LorvitorIntermediateLoader
    {

        /* Lorvitor Header Field Registry
         * 
         * 16 bit Field Type identifiers
         */

        public const short HASH_ID = 0x0001;
        /// <summary>
        /// Top-level header tags. Each field on disk is a signed 16-bit identifier, then an
        /// unsigned 16-bit length, then the value. BinaryReader reads both as little-endian.
        /// </summary>
        public const short RecordingDate_ID = 0x0002;
        public const short NumberOfDataRecords_ID = 0x0003;
        public const short DurationOfDataRecord_ID = 0x0004;
        public const short StartTimeStamp_ID = 0x0006;

        /// <summary>
        /// DataChannel_ID wraps a whole channel block. The other DataChannel_ tags appear only
        /// inside that block and are decoded by ParseChannel, not by the main header loop.
        /// </summary>
        public const short DataChannel_ID = 0x0010;
        public const short DataChannel_Label_ID = 0x0020;
        public const short DataChannel_SignalType_ID = 0x0030;
        public const short DataChannel_Unit_ID = 0x0040;
        public const short DataChannel_Offset_ID = 0x0050;
        public const short DataChannel_Scale_ID = 0x0060;
        public const short DataChannel_SamplesPerRecord_ID = 0x0070;
        public const short DataChannel_ChannelNumber_ID = 0x0080;
        public const short DataChannel_SamplingRate_ID = 0x0090;

        /// <summary>
        /// The header loop stops at identifier 0x100 and reads no length after it; the data begins
        /// right there.
        /// </summary>
        public const short StartOfData_ID = 0x100;

        /// <summary>
        /// No case handles these identifiers in LoadHeader. If one appears, the default branch
        /// skips over its length.
        /// </summary>
        public const short Channel_Template_ID = 0x100;
        public const short Session_StartTime_ID = 0x200;
        public const short Session_StartOfData_ID = 0x201;
        public const short Session_SamplingRate_ID = 0x202;

        /// <summary>
        /// Device fields are stored as strings in LorvitorHeader.Properties under the Property_
        /// keys below. Device type is also kept on its own property.
        /// </summary>
        public const short DataFile_DeviceSerial_ID = 0x0005;
        public const short DataFile_DeviceType_ID = 0x1001;
        public const short DataFile_DeviceFirmware_ID = 0x1002;
        public const short DataFile_DeviceVersion_ID = 0x1003;
        public const short DataFile_AnalogFirmware_ID = 0x1004;
        public const short DataFile_AnalogVersion_ID = 0x1005;
        public const short DataFile_OxymeterSerial = 0x1006;
        public const short DataFile_EtCO2Serial = 0x1007;
        /// <summary>
        /// ReadInt16 returns a signed value, so on-disk identifiers 0x8000 and 0x8001 arrive as
        /// these negative numbers.
        /// </summary>
        public const short DataFile_Encryption = -0x8000;
        public const short DataFile_Licensee = -0x7FFF;

        /// <summary>
        /// Keys into the header PropertyBag. AddHeaderChannels copies that bag into each channel's
        /// CustomProperties.
        /// </summary>
        public const string Property_HASH = "HASH";
        public const string Property_SerialNumber = "Device_Serial";
        public const string Property_DeviceType = "Device_Type";
        public const string Property_DeviceFirmware = "Device_Firmware";
        public const string Property_DeviceVersion = "Device_Version";
        public const string Property_AnalogFirmware = "Analog_Firmware";
        public const string Property_AnalogVersion = "Analog_Version";
        public const string Property_OximeterSerial = "Oximeter_Serial";
        public const string Property_EtCO2Serial = "EtCO2_Serial";
        public const string Property_AudioCompression = "Audio_Compression";
        public const string Property_Version = "Version";
        public const string Property_Encryption = "Data_Encryption";
        public const string Property_Licensee = "Data_Licensee";        
        
        

        /// <summary>
        /// The order of steps matters. Header channels set rt.RecordingID, which the audio channel
        /// copies. Renaming runs last so it also sees the audio channel's type.
        /// </summary>
        public static RecordingTemplate GetRecordingTemplate(string[] filenames)
        {
            RecordingTemplate rt = new RecordingTemplate();

            AddHeaderChannels(filenames, rt);
            AddAudioChannel(filenames, rt);
            RenameSignalTypes(rt, GetAllLorvitorSignalNames());

            return rt;
        }

        /// <summary>
        /// Plain holder for one parsed header. Signals is filled by LoadHeader in ascending
        /// channel-number order.
        /// </summary>
        public class LorvitorHeader
        {
            private int _Version;
            private string _HASH;
            private DateTime _StartTime;
            private uint _TimeStamp;
            private PropertyBag _Properties;
            private double _Duration;
            private int _NumDataRecords;
            private LorvitorSignalInfo[] _Signals;
            private long _DataOffset;
            private string _DeviceType;

            /// <summary>
            /// Properties starts as an empty bag so LoadHeader can assign keys by index without a
            /// null check.
            /// </summary>
            public LorvitorHeader()
            {
                this.Properties = new PropertyBag();
            }

            public int Version
            {
                get { return _Version; }
                set { _Version = value; }
            }
            public string HASH
            {
                get { return _HASH; }
                set { _HASH = value; }
            }
            public DateTime StartTime
            {
                get { return _StartTime; }
                set { _StartTime = value; }
            }
            public uint TimeStamp
            {
                get { return _TimeStamp; }
                set { _TimeStamp = value; }
            }
            public PropertyBag Properties
            {
                get { return _Properties; }
                set { _Properties = value; }
            }
            public double Duration
            {
                get { return _Duration; }
                set { _Duration = value; }
            }
            public int NumDataRecords
            {
                get { return _NumDataRecords; }
                set { _NumDataRecords = value; }
            }
            public LorvitorSignalInfo[] Signals
            {
                get { return _Signals; }
                set { _Signals = value; }
            }
            /// <summary>
            /// Stream position just after the 0x100 identifier. It stays 0 if the loop ends without
            /// reaching that marker.
            /// </summary>
            public long DataOffset
            {
                get { return _DataOffset; }
                set { _DataOffset = value; }
            }
            public string DeviceType
            {
                get { return _DeviceType; }
                set { _DeviceType = value; }
            }
        }

        public class LorvitorSignalInfo
        {
            private string _Label;
            private string _SignalType;
            private string _Unit;
            private int _ChannelNumber;
            private double _Scale;
            private double _Offset;
            private double _SamplingRate;

            /// <summary>
            /// Defaults apply to any field a channel block omits. ChannelNumber -1 marks a channel
            /// that carried no number tag.
            /// </summary>
            public LorvitorSignalInfo()
            {
                this.SamplingRate = 1.0;
                this.Scale = 1.0;
                this.Offset = 0;
                this.ChannelNumber = -1;

            }

            public string Label
            {
                get { return _Label; }
                set { _Label = value; }
            }
            public string SignalType
            {
                get { return _SignalType; }
                set { _SignalType = value; }
            }
            public string Unit
            {
                get { return _Unit; }
                set { _Unit = value; }
            }
            public int ChannelNumber
            {
                get { return _ChannelNumber; }
                set { _ChannelNumber = value; }
            }
            public double Scale
            {
                get { return _Scale; }
                set { _Scale = value; }
            }
            public double Offset
            {
                get { return _Offset; }
                set { _Offset = value; }
            }
            public double SamplingRate
            {
                get { return _SamplingRate; }
                set { _SamplingRate = value; }
            }

            /// <summary>
            /// Moves any unit prefix into the numbers. SIUnit.Parse returns the base unit and a
            /// factor, and Offset and Scale are divided by that factor. For example, with a
            /// ScaleFactor of 1000, a Scale of 2.0 becomes 0.002.
            /// </summary>
            public void UpdateUnit()
            {
                SIUnit siUnit = SIUnit.Parse(Unit);
                this.Unit = siUnit.Unit;
                this.Offset /= siUnit.ScaleFactor;
                this.Scale /= siUnit.ScaleFactor;
            }

            /// <summary>
            /// Output samples are always marked as Float. The SignalType text is parsed into a
            /// typed SignalType here, so an unusual type string is handled by that Parse call.
            /// </summary>
            internal ChannelTemplate ToChannelTemplate()
            {
                ChannelTemplate ct = new ChannelTemplate();
                ct.ChannelNumber = this.ChannelNumber;
                ct.Format = DataFormat.Float;
                ct.Label = Label;
                ct.Offset = Offset;
                ct.Scale = Scale;
                ct.SamplingRate = SamplingRate;
                ct.Type = Lorvitor.ComponentModel.SignalType.Parse(this.SignalType);
                ct.Unit = Unit;
                return ct;
            }
        }

        /// <summary>
        /// Fixed list of target names used by RenameSignalTypes. The order matters only where two
        /// candidates give the same difference score.
        /// </summary>
        private static string[] GetAllLorvitorSignalNames()
        {
            List<string> names = new List<string>();
            names.Add(SignalTypes.AbdomenBeltAC.ToString());
            names.Add(SignalTypes.Audio.ToString());
            names.Add(SignalTypes.CannulaPressure.ToString());
            names.Add(SignalTypes.EtCO2.ToString());
            names.Add(SignalTypes.EtCO2_RR.ToString());
            names.Add(SignalTypes.EtCO2_Waveform.ToString());
            names.Add(SignalTypes.FlowGeneratorPressure.ToString());
            names.Add(SignalTypes.Gravity_X.ToString());
            names.Add(SignalTypes.Gravity_Y.ToString());
            names.Add(SignalTypes.Gravity_Z.ToString());
            names.Add(SignalTypes.MaskPressure.ToString());
            names.Add(SignalTypes.Pleth.ToString());
            names.Add(SignalTypes.Pulse.ToString());
            names.Add(SignalTypes.Saturation.ToString());
            names.Add(SignalTypes.SaturationBB.ToString());
            names.Add(SignalTypes.SnoreEnvelope.ToString());
            names.Add(SignalTypes.Thermocouple.ToString());
            names.Add(SignalTypes.ThoraxBeltAC.ToString());
            return names.ToArray();
        }

        /// <summary>
        /// Each known name can be claimed at most once. Exact matches remove their name from the
        /// pool first, and only the channels left over are guessed against the names that remain.
        /// </summary>
        static void RenameSignalTypes(RecordingTemplate rt, IEnumerable<string> availableSignalTypes)
        {
            List<string> availableSignalTypeNames = new List<string>(availableSignalTypes);

            //Collect channels whose type is not a known name
            List<ChannelTemplate> finalTypes = new List<ChannelTemplate>();

            foreach (ChannelTemplate channelTemplate in rt.Channels)
            {
                string channelType = channelTemplate.Type.ToString();
                // Contains is case-sensitive, so a type that differs only in letter case counts as
                // unmatched here.
                if (availableSignalTypeNames.Contains(channelType))
                {
                    availableSignalTypeNames.Remove(channelType);
                }
                else
                {
                    finalTypes.Add(channelTemplate);
                }
            }

            //Rename non matching
            foreach (ChannelTemplate channelTemplate in finalTypes)
            {
                channelTemplate.Type = GetNamedSignalType(channelTemplate.Type.ToString(), availableSignalTypeNames);
            }
        }

        /// <summary>
        /// Ranks same-length known names by the summed character distance from GetDifference. A
        /// name passes only when it differs in at most two positions and is not identical ignoring
        /// case. For example, "Pleht" against "Pleth" differs at two positions by 12 each, so it
        /// scores 24 and qualifies.
        /// </summary>
        private static SignalType GetNamedSignalType(string name, List<string> availableSignalTypes)
        {
            SortedList<int, string> bestGuess = new SortedList<int, string>();
            foreach (string signalName in availableSignalTypes)
            {
                if (signalName.Length == name.Length)
                {
                    int ndiff = 0;
                    int diff = GetDifference(signalName, name, out ndiff);
                    // When two candidates tie on diff, ContainsKey keeps the one met first in
                    // availableSignalTypes.
                    if (diff > 0 && ndiff < 3 && !bestGuess.ContainsKey(diff)) bestGuess.Add(diff, signalName);
                }
            }

            if (bestGuess.Count > 0)
            {
                // SortedList orders keys ascending, so Values[0] is the candidate with the
                // smallest total difference. With no candidate, the original name is parsed
                // unchanged.
                return SignalType.Parse(bestGuess.Values[0]);
            }
            return SignalType.Parse(name);
        }

        /// <summary>
        /// Returns -1 for unequal lengths. Otherwise it returns the sum of absolute byte
        /// differences, with n set to the number of differing positions. For example, "Pulse" and
        /// "Pulsf" give diff 1 and n 1.
        /// </summary>
        private static int GetDifference(string nameA, string nameB, out int n)
        {
            if (nameA.Length != nameB.Length)
            {
                n = 0;
                return -1;
            }

            int i = 0;
            int diff = 0;
            n = 0;
            // Lowercasing first means names that differ only in case score 0, and
            // GetNamedSignalType then rejects them.
            byte[] bytesA = Encoding.ASCII.GetBytes(nameA.ToLower());
            int b = 0;
            byte[] bytesB = Encoding.ASCII.GetBytes(nameB.ToLower());
            for (i = 0; i < bytesA.Length; i++)
            {
                b = Math.Abs(bytesA[i] - bytesB[i]);
                if (b > 0) n++;
                diff += b;
            }

            return diff;
        }

        /// <summary>
        /// Adds at most one audio channel, for the first ".int" file in the list, with fixed
        /// settings: 16-bit integer samples at 8000 Hz, no channel number, marked as derived.
        /// </summary>
        internal static void AddAudioChannel(string[] filenames, RecordingTemplate rt)
        {
            foreach (var filename in filenames)
            {
                string ext = Path.GetExtension(filename);
                // Path.GetExtension returns the full extension, so ".intw" files do not match
                // here.
                if (string.Compare(ext, ".int", StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    ChannelTemplate ct = new ChannelTemplate();
                    ct.ChannelNumber = -1;
                    ct.Format = DataFormat.Int16;
                    // rt.RecordingID holds the header hash only if AddHeaderChannels has already
                    // run and added at least one channel.
                    ct.HASH = rt.RecordingID;
                    ct.Label = "Audio_16bit";
                    ct.Offset = 0;
                    ct.Scale = 1.0;
                    ct.SamplingRate = 8000;
                    ct.Type = SignalTypes.Audio;
                    ct.Unit = string.Empty;
                    ct.CustomProperties["HASH"] = rt.HASH;
                    ct.CustomProperties["isDerived"] = true;

                    rt.Channels.Add(ct);
                    return;
                }
            }
        }

        /// <summary>
        /// Uses the first ".intw" file whose header loads. An exception, or a null header, moves on
        /// to the next file, and the finally block closes the reader in every case.
        /// </summary>
        internal static void AddHeaderChannels(string[] filenames, RecordingTemplate rt)
        {
            foreach (var filename in filenames)
            {
                string ext = Path.GetExtension(filename);
                if (string.Compare(ext, ".intw", StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    BinaryReader reader = null;
                    try
                    {
                        reader = FileReader.GetFileReader(filename);

                        LorvitorHeader header = LoadHeader(reader);
                        // continue inside try still runs the finally block, so the reader is
                        // closed before the next file is tried.
                        if (header == null) continue;

                        foreach (LorvitorSignalInfo signal in header.Signals)
                        {
                            ChannelTemplate ct = signal.ToChannelTemplate();
                            if (ct == null) continue;
                            // Device properties are copied first, so the HASH and Version
                            // assignments that follow take precedence over any same-named keys.
                            ct.CustomProperties.Add(header.Properties);
                            ct.CustomProperties["HASH"] = header.HASH;
                            ct.CustomProperties["Version"] = header.Version;
                            ct.HASH = header.HASH;
                            
                            rt.Channels.Add(ct);

                            rt.RecordingID = header.HASH;
                        }
                        // Stops after the first parsed header, even when it produced no channels;
                        // RecordingID stays unset in that case.
                        break;
                    }
                    catch { }
                    finally
                    {
                        if (reader != null) reader.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Parses tag/length/value fields until the 0x100 data marker, or until too few bytes
        /// remain. It returns a partly filled header rather than throwing when a field fails to
        /// read.
        /// </summary>
        public static LorvitorHeader LoadHeader(BinaryReader reader)
        {
            byte[] signature = reader.ReadBytes(3);
            string sigStr = Encoding.ASCII.GetString(signature);
            // Callers treat null as rejection. AddHeaderChannels skips the file, and
            // GetStartTimeFromIntermediateFile returns DateTime.MinValue.
            if (sigStr != "LORVITOR") return null;

            int version = reader.ReadByte();

            SortedList<int, LorvitorSignalInfo> listSignals = new SortedList<int, LorvitorSignalInfo>();
            
            LorvitorHeader header = new LorvitorHeader();
            header.Version = version;
            try
            {
                // Stops once fewer than 8 bytes remain in the stream.
                while (reader.BaseStream.Position < reader.BaseStream.Length - 7)
                {
                    short identifier = reader.ReadInt16(); // read type identifier 
                    // Checked before the length is read, because the data marker carries no length
                    // field.
                    if (identifier == 0x100)
                    {
                        header.DataOffset = reader.BaseStream.Position;
                        break;
                    }
                    ushort length = reader.ReadUInt16();  // read size

                    switch (identifier) // read content accordingly
                    {
                        case HASH_ID:
                            header.HASH = Encoding.UTF8.GetString(reader.ReadBytes(length)); break;
                        case NumberOfDataRecords_ID:
                            header.NumDataRecords = reader.ReadInt32(); break;
                        case DurationOfDataRecord_ID:
                            // Read as a 32-bit integer and stored as a double, so fractional
                            // durations cannot come from this field.
                            header.Duration = reader.ReadInt32(); break;
                        case RecordingDate_ID:
                            string dtText = Encoding.UTF8.GetString(reader.ReadBytes(length));
                            header.StartTime = dtText.CompactISOAsDateTime();
                            break;
                        case StartTimeStamp_ID:
                            header.TimeStamp = reader.ReadUInt32(); break;
                        case DataChannel_ID:
                            {
                                LorvitorSignalInfo signalInfo = ParseChannel(reader.ReadBytes(length), 1.0);
                                if (!string.IsNullOrEmpty(signalInfo.SignalType))
                                {
                                    // Keying by ChannelNumber keeps Signals sorted by channel
                                    // number. A repeated number makes Add throw, which the outer
                                    // catch turns into the end of parsing. Channels without a
                                    // signal type are dropped.
                                    listSignals.Add(signalInfo.ChannelNumber, signalInfo);
                                }
                            }
                            break;

                        case DataFile_DeviceSerial_ID:
                            header.Properties[Property_SerialNumber] = Encoding.UTF8.GetString(reader.ReadBytes(length));
                            break;
                        case DataFile_DeviceType_ID:
                            header.DeviceType = Encoding.UTF8.GetString(reader.ReadBytes(length));
                            header.Properties[Property_DeviceType] = header.DeviceType;
                            break;
                        case DataFile_DeviceFirmware_ID:
                            header.Properties[Property_DeviceFirmware] = Encoding.UTF8.GetString(reader.ReadBytes(length));
                            break;
                        case DataFile_DeviceVersion_ID:
                            header.Properties[Property_DeviceVersion] = Encoding.UTF8.GetString(reader.ReadBytes(length));
                            break;
                        case DataFile_AnalogFirmware_ID:
                            header.Properties[Property_AnalogFirmware] = Encoding.UTF8.GetString(reader.ReadBytes(length));
                            break;
                        case DataFile_AnalogVersion_ID:
                            header.Properties[Property_AnalogVersion] = Encoding.UTF8.GetString(reader.ReadBytes(length));
                            break;
                        case DataFile_OxymeterSerial:
                            header.Properties[Property_OximeterSerial] = Encoding.UTF8.GetString(reader.ReadBytes(length));
                            break;
                        case DataFile_EtCO2Serial:
                            header.Properties[Property_EtCO2Serial] = Encoding.UTF8.GetString(reader.ReadBytes(length));
                            break;
                        case DataFile_Encryption:
                            header.Properties[Property_Encryption] = (int)reader.ReadInt32();
                            break;
                        case DataFile_Licensee:
                            header.Properties[Property_Licensee] = Encoding.UTF8.GetString(reader.ReadBytes(length));
                            break;
                        default:
                            // Unknown identifiers are stepped over using their declared length,
                            // which keeps the reader aligned on the next tag.
                            if (length > 0) reader.BaseStream.Seek(length, SeekOrigin.Current);
                            break;
                    }
                }
            }
            catch { }

            // Runs even after a parse error, so Signals holds whatever channels were collected
            // before the failure.
            List<LorvitorSignalInfo> signals = new List<LorvitorSignalInfo>(listSignals.Values);
            header.Signals = signals.ToArray();

            return header;
        }

        /// <summary>
        /// Decodes the nested tags of one channel block from an in-memory copy, so reads cannot run
        /// past the block into the outer header.
        /// </summary>
        private static LorvitorSignalInfo ParseChannel(byte[] bytes, double fs)
        {
            LorvitorSignalInfo info = new LorvitorSignalInfo();
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader reader = new BinaryReader(ms);
            while (ms.Position < ms.Length)
            {
                short tag = reader.ReadInt16();
                ushort length = reader.ReadUInt16();
                switch (tag)
                {
                    case DataChannel_ChannelNumber_ID:
                        info.ChannelNumber = reader.ReadInt32();
                        break;
                    case DataChannel_Label_ID:
                        byte[] bl = reader.ReadBytes((int)length);
                        info.Label = Encoding.UTF8.GetString(bl, 0, GetStringLength(bl));
                        break;
                    case DataChannel_Offset_ID:
                        info.Offset = reader.ReadDouble();
                        break;
                    case DataChannel_SamplesPerRecord_ID:
                        // Both the samples-per-record tag and the sampling-rate tag write
                        // SamplingRate; whichever tag comes later in the block wins.
                        info.SamplingRate = reader.ReadInt32();
                        break;
                    case DataChannel_Scale_ID:
                        info.Scale = reader.ReadDouble();
                        break;
                    case DataChannel_SignalType_ID:
                        byte[] bs = reader.ReadBytes(length);
                        info.SignalType = Encoding.UTF8.GetString(bs, 0, GetStringLength(bs));
                        break;
                    case DataChannel_Unit_ID:
                        byte[] bu = reader.ReadBytes(length);
                        info.Unit = Encoding.UTF8.GetString(bu, 0, GetStringLength(bu));
                        break;
                    case DataChannel_SamplingRate_ID:
                        info.SamplingRate = reader.ReadDouble();
                        break;
                }
            }
            return info;
        }

        /// <summary>
        /// Length of a NUL-terminated string within a fixed buffer. For example, bytes
        /// 'E','C','G',0,0 give 3, and a buffer with no zero byte gives its full length.
        /// </summary>
        static int GetStringLength(byte[] bytes)
        {
            for (int cnt = 0; cnt < bytes.Length; cnt++)
            {
                if (bytes[cnt] == 0)
                    return cnt;
            }
            return bytes.Length;
        }


        /// <summary>
        /// Returns the earliest header start time across the device folder's ".intw" files, and
        /// DateTime.MaxValue when there are none. A file whose header is rejected returns
        /// DateTime.MinValue, which then becomes the result.
        /// </summary>
        public static DateTime GetStartTimeFromDevice(IDownloadDevice downloadableDevice)
        {
            DateTime startTime = DateTime.MaxValue;

            string[] files = Directory.GetFiles(downloadableDevice.Path, "*.intw");
            foreach (string filename in files)
            {
                DateTime fileTime = GetStartTimeFromIntermediateFile(filename);
                if (fileTime < startTime) startTime = fileTime;
            }

            return startTime;
        }

        /// <summary>
        /// Opens the file for reading while allowing other readers. A header with no date field
        /// yields the default DateTime.
        /// </summary>
        public static DateTime GetStartTimeFromIntermediateFile(string filename)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                BinaryReader reader = new BinaryReader(fs);

                LorvitorHeader header = LoadHeader(reader);
                if (header != null) return header.StartTime;

                return DateTime.MinValue;
            }
        }


    }
}
