/*
 * Reads binary recordings in two header layouts, along with scoring, parameter and
 * channel-description data from OLE DB databases or text files, and builds header objects,
 * signals, scan results and scoring markers from them. ReadHeader checks the first four bytes and
 * picks the layout. When content is requested, it reads block headers, group headers and then data
 * records, in that order, because each step starts where the previous one left the stream and
 * ReadSessions needs the per-channel sizes that ReadBlockHeaders stored. CreateSignals then walks
 * the block and group lists in parallel and gives each signal one session per record collection
 * that ReadSessions built. The database paths share BuildConnectionString, ToText and
 * ReadSubSignalInfos, while the text path opens the file twice: once for group definitions and
 * once for channel records.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.GarrezoFileFormat.Properties;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ScoringEngine.Groups;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    // the part's resources, and the older Utilities (Is64BitOS), over the names Core's namespaces also hold
    using Resources = BraneRix.DataEngine.GarrezoFileFormat.Properties.Resources;
    using Utilities = BraneRix.ComponentModel.Utilities;

    public static class GarrezoLoader
    {
        /// <summary>
        /// Used as a mask on the value returned by cl(): the test passes only when every bit set
        /// here is also set in that value, whatever its other bits are.
        /// </summary>
        private const uint NewFormatFlag = 0xAA5555A5;

        /// <summary>
        /// Returns null when the first four bytes fail IsBigEndianFormat; otherwise IsExtendedFile
        /// picks the layout reader. Both readers seek back to offset zero, so the stream must be
        /// seekable and the magic value is read again as the first field. With readContent false
        /// only the fixed header is parsed, and the block, group and record lists are left as the
        /// new header object created them.
        /// </summary>
        internal static Header ReadHeader(BinaryReader reader, bool readContent)
        {
            uint magicID = reader.ReadUInt32();
            if (!GarrezoUtilities.IsBigEndianFormat(magicID))
            {
                return null;
            }

            if (GarrezoUtilities.IsExtendedFile(magicID))
            {
                //PVPM4 file
                return ReadPvpm4Header(reader, readContent);
            }
            //PVPM3 file
            return ReadPvpm3Header(reader, readContent);
        }

        private static Header ReadPvpm3Header(BinaryReader reader, bool readContent)
        {
            //No check
            PVPMHeader returnPVPMFile = new PVPMHeader();
            // Rewinding lets the magic value be read again as the first field of this layout
            // instead of being skipped.
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            returnPVPMFile.cl(reader.ReadUInt32());
            uint x = reader.ReadUInt32();
            // These two UInt32 words are combined by QueryDateTime into a single value rather than
            // stored separately.
            uint y = reader.ReadUInt32();

            returnPVPMFile.cl(GarrezoUtilities.QueryDateTime(x, y));
            returnPVPMFile.ec(reader.ReadUInt32());
            // Lengths 40 and 128 are passed to ReadDotNetString, and the numeric fields that
            // follow are read straight on from wherever it leaves the stream.
            returnPVPMFile.cl(GarrezoUtilities.ReadDotNetString(reader, 40));

            returnPVPMFile.cm(GarrezoUtilities.ReadDotNetString(reader, 128));

            // The next field's type depends on the value returned by cl(). With a fractional part
            // it is a four-byte single taken as is; otherwise it is a two-byte divider converted
            // by GetSamplingRateFromSamplingRateDivider. The reads below therefore start either
            // two or four bytes further on.
            if (GarrezoUtilities.ValidateIfHasAnyFractionalPart(returnPVPMFile.cl()))
            {
                returnPVPMFile.cl(reader.ReadSingle());
            }
            else
            {
                returnPVPMFile.cl(GarrezoUtilities.GetSamplingRateFromSamplingRateDivider(reader.ReadUInt16()));
            }
            returnPVPMFile.cm(reader.ReadUInt16());
            // A UInt16 and a byte are read and discarded so that the block headers begin right
            // after them.
            reader.ReadUInt16();
            reader.ReadByte();

            // The value returned by cl() is run through GetDigits and the result is passed back to
            // cl.
            returnPVPMFile.cl(GarrezoUtilities.GetDigits(returnPVPMFile.cl()));

            // Block headers, group headers and records must be read in this order: each continues
            // from the previous one's stream position, and ReadSessions uses the sizes
            // ReadBlockHeaders stored.
            if (readContent)
            {
                ReadBlockHeaders(reader, returnPVPMFile);
                ReadGroupHeaders(reader, returnPVPMFile);
                ReadSessions(reader, returnPVPMFile);
            }

            return returnPVPMFile;

        }

        private static Header ReadPvpm4Header(BinaryReader reader, bool readContent)
        {
            //No check
            PVPM4Header returnPVPMFile = new PVPM4Header();
            reader.BaseStream.Seek(0, SeekOrigin.Begin);

            returnPVPMFile.cl(reader.ReadUInt32());

            uint x = reader.ReadUInt32();
            uint y = reader.ReadUInt32();

            returnPVPMFile.cl(GarrezoUtilities.QueryDateTime(x, y));
            // This four-byte value passed to dg is replaced below by an eight-byte Int64 when the
            // mask test passes.
            returnPVPMFile.dg((long)reader.ReadUInt32());
            returnPVPMFile.cl(GarrezoUtilities.ReadDotNetString(reader, 40));
            if ((returnPVPMFile.cl() & NewFormatFlag) == NewFormatFlag)
            {
                long actual = reader.ReadInt64();
                returnPVPMFile.dg(actual);
            }
            // Without the mask the string field gets length 124. With it the length is 116, which
            // is 124 minus the 8 bytes just taken by ReadInt64.
            int z = 124;
            if ((returnPVPMFile.cl() & NewFormatFlag) == NewFormatFlag)
            {
                z = 116;
            }
            returnPVPMFile.cm(GarrezoUtilities.ReadDotNetString(reader, z));

            // Unlike the older layout, this field is always a four-byte single. A four-byte Int32
            // after it is skipped, and one byte is skipped between the second and third UInt16.
            returnPVPMFile.cl(reader.ReadSingle());
            reader.ReadInt32();
            returnPVPMFile.cm(reader.ReadUInt16());
            returnPVPMFile.dg(reader.ReadUInt16());
            reader.ReadByte();
            returnPVPMFile.cl(reader.ReadUInt16());

            if (readContent)
            {
                ReadBlockHeaders(reader, returnPVPMFile);
                ReadGroupHeaders(reader, returnPVPMFile);
                ReadSessions(reader, returnPVPMFile);
            }


            return returnPVPMFile;

        }

        /// <summary>
        /// Reads one 12-byte entry for each of the jt() channels: sbyte type, sbyte decimal, Int16
        /// divider and two singles (1 + 1 + 2 + 4 + 4). Position i in ju() is channel i, and
        /// ReadGroupHeaders and CreateSignals rely on that.
        /// </summary>
        private static void ReadBlockHeaders(BinaryReader reader, Header header)
        {
            BlockHeader blockHeader;
            int highestSamplingRate = 0;
            int x = 0;
            //Create Blocks in File
            for (int i = 0; i < header.jt(); i++)
            {
                blockHeader = new BlockHeader();
                blockHeader.Type = reader.ReadSByte();
                blockHeader.Decimal = reader.ReadSByte();
                blockHeader.SamplingRateDivider = reader.ReadInt16();
                blockHeader.Unit = Resources.String1;
                // A zero or negative divider is stored as 1, so the largest-divider step and the
                // modulo test below never work with zero.
                if (blockHeader.SamplingRateDivider <= 0)
                {
                    blockHeader.SamplingRateDivider = 1;
                }

                // Only channels with Type above zero count toward the largest divider passed to
                // co.
                if (blockHeader.Type > 0 && blockHeader.SamplingRateDivider > highestSamplingRate)
                {
                    highestSamplingRate = blockHeader.SamplingRateDivider;
                }

                blockHeader.HighCalibrationValue = reader.ReadSingle();
                blockHeader.LowCalibrationValue = reader.ReadSingle();

                //Add SampleIndex
                if (blockHeader.Type > 0)
                {
                    blockHeader.SampleIndex = x;
                    x++;
                }
                else
                {
                    blockHeader.SampleIndex = -1;
                }

                blockHeader.ChannelIndex = i;
                header.ju().Add(blockHeader);
            }

            header.co(highestSamplingRate);
            // With 8 channels this is 2 + 16 = 18. ReadSessions adds it to each record's data byte
            // count when skipping to the next record.
            header.cp(2 + 2 * header.ju().Count); //2 bytes inblockheader + 2 bytes in sampledata*noso

            //Construct list of available sampling rates
            for (int n = 1; n <= highestSamplingRate; n++)
            {
                var t = 0;
                foreach (BlockHeader bh in header.ju())
                {
                    if (bh.Type != 0 && bh.SamplingRateDivider != 0 && (n % bh.SamplingRateDivider) == 0)
                    {
                        header.jw().Add(t);
                    }

                    t++;
                }
            }
        }

        /// <summary>
        /// Reads one entry per channel in the same order as the block headers, so index i in jv()
        /// and index i in ju() describe the same channel. Each entry is two Int16 values, a single,
        /// and a label read with length 9.
        /// </summary>
        private static void ReadGroupHeaders(BinaryReader reader, Header header)
        {
            //Extra header
            for (int i = 0; i < header.jt(); i++)
            {
                var groupHeader = new GroupHeader();
                groupHeader.HighAD = reader.ReadInt16();
                groupHeader.LowAD = reader.ReadInt16();
                groupHeader.Scale = reader.ReadSingle();
                groupHeader.Label = GarrezoUtilities.ReadDotNetString(reader, 9); //Label
                header.jv().Add(groupHeader);
            }
        }

        /// <summary>
        /// The counter i stays aligned with ju() and jv() because it advances on every path,
        /// including skipped channels. With a null subSignalInfos array, every channel whose Type
        /// is not 0 becomes a signal. With a non-null array, only channels that have a matching
        /// entry become signals, and they take that entry's Unit. Sessions come from jx(), so a
        /// header read with readContent false yields signals that have no sessions.
        /// </summary>
        internal static void CreateSignals(GarrezoReader data, ref ISignals signals, SubSignalInfo[] subSignalInfos)
        {
            int i = 0;
            double scalar;
            double low;
            String s;
            foreach (var blockHeader in data.km().ju())
            {
                //skip if there are SubSignalInfo, but no info for this channel
                SubSignalInfo subSignalInfo = FindSubSignalInfo(subSignalInfos, blockHeader);
                if (subSignalInfos != null && subSignalInfo == null)
                {
                    i++;
                    continue;
                }
                if (blockHeader.Type == 0)
                {
                    s = string.Empty;
                }
                else
                {
                    if (subSignalInfo != null)
                    {
                        blockHeader.Unit = subSignalInfo.Unit;
                    }

                    s = data.km().jv()[i].Label;
                    if (string.IsNullOrEmpty(s))
                    {
                        // The fallback name uses SampleIndex, the channel's position among Type >
                        // 0 channels, not the raw position i.
                        s = GarrezoSignalNames.jp() + Resources.String2 + blockHeader.SampleIndex;
                    }

                    // The scale is the group's Scale multiplied by the divis entry chosen by the
                    // block's Decimal value read from the file.
                    scalar = data.km().jv()[i].Scale * GarrezoConstants.divis[data.km().ju()[i].Decimal];
                    // The LowAD offset is used only for extended files. For the older layout tmp
                    // is 0, so low equals the block's low calibration value.
                    int tmp = !GarrezoUtilities.IsExtendedFile(data.km().cl()) ? 0 : data.km().jv()[i].LowAD;
                    double tmp2 = tmp;
                    low = data.km().ju()[i].LowCalibrationValue - scalar * tmp2;
                    var unit = SIUnit.Parse(blockHeader.Unit);
                    // The unit's ScaleFactor scales both the slope and the offset here, and is
                    // also passed to each session built below.
                    scalar *= unit.ScaleFactor;
                    low *= unit.ScaleFactor;

                    //High and Low voltages around 0
                    //32767 = 2^15-1 i.e. Max number of AD converts
                    double newLow = low - (32767d * scalar);
                    // The range is centred on low and spans ±32767 steps. With scalar 0.001 and
                    // low -0.1, newLow = -0.1 - 32.767 = -32.867 and newHigh = -0.1 + 32.767 =
                    // 32.667.
                    double newHigh = low + (32767d * scalar);
                    GarrezoSignal ps = new GarrezoSignal(s, unit.Unit, i, newLow, newHigh);
                    //Add session for each session in file

                    foreach (DataBlockCollection day in data.km().jx())
                    {
                        // Each signal gets one session per collection in jx(), in the order
                        // ReadSessions added them.
                        ps.Sessions.Add(new GarrezoSession(data, day, i, unit.ScaleFactor));
                    }

                    signals.Add(ps);

                }
                i++;
            }
        }

        /// <summary>
        /// ChannelNumber counts from 1 and ChannelIndex from 0, so channel number 3 matches
        /// ChannelIndex 2. The first match wins, and null comes back for a null array or when
        /// nothing matches.
        /// </summary>
        private static SubSignalInfo FindSubSignalInfo(SubSignalInfo[] subSignalInfos, BlockHeader blockHeader)
        {
            if (subSignalInfos != null)
            {
                foreach (SubSignalInfo subSignalInfo in subSignalInfos)
                {
                    if (blockHeader.ChannelIndex == (subSignalInfo.ChannelNumber - 1))
                    {
                        return subSignalInfo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each record is a UInt32 second count, a single or UInt32 fraction, an optional 8-byte
        /// field, a UInt32 data byte count, and then data that is skipped. Records are grouped into
        /// collections wherever time gaps occur. Any exception ends reading: collections already
        /// added to jx() stay, and the blocks gathered for the unfinished collection are dropped.
        /// </summary>
        private static void ReadSessions(BinaryReader reader, Header header)
        {
            //Read sessions
            try
            {
                long sampleIndex = 0;
                var info = new List<DataBlock>();
                DateTime lastTimeStamp = DateTime.MinValue;
                bool firstTime = true;
                // Reading stops at the stream length unless the extended header's dg() gives a
                // positive end position.
                long endOfEvent = reader.BaseStream.Length;
                if (GarrezoUtilities.IsExtendedFile(header.cl()))
                {
                    var pvpm4Header = (PVPM4Header)header;
                    var end = pvpm4Header.dg();
                    if (end > 0)
                    {
                        endOfEvent = end;
                    }
                }

                // This sum of bytes per block across all channels is the divisor for converting a
                // record's byte count into a duration.
                var totalNumberOfBytes = header.ju().Sum(s => s.TotalSampleBytesInDataBlock);

                while (reader.BaseStream.Position < endOfEvent)
                {
                    var startPosition = reader.BaseStream.Position;
                    var seconds = reader.ReadUInt32();
                    double msec = 0;
                    // The same format test used for the header decides whether the fraction is a
                    // single or a UInt32.
                    if (GarrezoUtilities.ValidateIfHasAnyFractionalPart(header.cl()))
                    {
                        msec = reader.ReadSingle();
                    }
                    else
                    {
                        msec = reader.ReadUInt32();
                    }

                    // When ValidateIfTimeOnlyHeader holds, an extra 8 bytes sit before the data
                    // byte count and are skipped.
                    if (GarrezoUtilities.ValidateIfTimeOnlyHeader(header.cl()))
                    {
                        reader.ReadUInt64();
                    }

                    UInt32 dataBytes = reader.ReadUInt32();
                    // With 4000 data bytes and a channel total of 4, the duration is 4000 / (2 ×
                    // 4) = 500.
                    double duration = dataBytes / (2.0 * totalNumberOfBytes);

                    DateTime startTime = header.jq().AddSeconds(seconds);
                    double usec = 0.0;
                    // The fraction is scaled by 1e-9 for extended files and by 0.0001 otherwise;
                    // for example, 5000 × 0.0001 = 0.5 s added to the start time.
                    if (GarrezoUtilities.IsExtendedFile(header.cl()))
                    {
                        usec = msec * 1e-09;
                    }
                    else
                    {
                        usec = msec * 0.0001;
                    }

                    startTime = startTime.AddSeconds(usec);
                    DateTime endTime = startTime.AddSeconds(duration);

                    // A new collection starts when the gap between the previous record's end and
                    // this record's start exceeds two periods of js(). With js() = 256 the
                    // threshold is 2 / 256 = 0.0078125 s.
                    if (!firstTime)
                    {
                        var epochGap = startTime - lastTimeStamp;
                        //Start a new session when the gap exceeds two sample periods
                        if (epochGap.TotalSeconds > (2.0 / header.js()))
                        {
                            DataBlockCollection day = CreateEvents(sampleIndex, info);
                            header.jx().Add(day);

                            info = new List<DataBlock>();
                            sampleIndex = 0;
                        }
                    }
                    firstTime = false;
                    // The end time, not the start time, is kept, so the next gap is measured from
                    // where this record finishes.
                    lastTimeStamp = endTime;

                    // The sample count is truncated toward zero. sampleIndex is the running offset
                    // within the current collection and is reset to 0 when a new collection
                    // starts.
                    int noOfSampleInEvent = (int)(duration * header.js());
                    var biInfo = new DataBlock(startPosition, dataBytes, startTime, endTime, noOfSampleInEvent, sampleIndex);
                    sampleIndex += noOfSampleInEvent;
                    info.Add(biInfo);
                    // The seek is relative to the position after the record header, skipping cp()
                    // plus the data bytes to reach the next record.
                    reader.BaseStream.Seek(header.cp() + dataBytes, SeekOrigin.Current);

                }

                // The last collection is added only when it holds samples, so trailing records
                // with zero samples produce no collection.
                if (sampleIndex > 0)
                {
                    var day = CreateEvents(sampleIndex, info);
                    header.jx().Add(day);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Passes the sample total and the block list to the two aq overloads of a new collection.
        /// </summary>
        private static DataBlockCollection CreateEvents(long sampleCount, List<DataBlock> blocks)
        {
            var events = new DataBlockCollection();
            events.aq(sampleCount);
            events.aq(blocks);
            return events;

        }

        /// <summary>
        /// Checks only the first four bytes with the same test ReadHeader uses. A missing file
        /// gives false. The reader is closed in every case, and any exception from opening or
        /// reading still reaches the caller.
        /// </summary>
        internal static bool IsGarrezoFile(string fileName)
        {
            BinaryReader reader = null;
            if (File.Exists(fileName))
            {
                try
                {
                    reader = Lorvitor.SystemUtilities.FileReader.GetFileReader(fileName);

                    uint magicID = reader.ReadUInt32();

                    return GarrezoUtilities.IsBigEndianFormat(magicID);
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Collects rows keyed by Resources.String3 into four lists by case-insensitive match, and
        /// then pairs them up. Channels and units are paired by counter i, while lows and highs are
        /// paired by j, which advances only when an entry is created. With channels 1, 2, 3, units
        /// mV, the String9 value and V, and lows a, b: channel 1 gets mV and a, channel 2 is
        /// skipped, and channel 3 gets V and b.
        /// </summary>
        internal static SubSignalInfo[] ReadSubSignalInfos(DataTable table)
        {
            var unit = string.Empty;
            var channels = new List<string>();
            var units = new List<string>();
            var lows = new List<string>();
            var highs = new List<string>();
            foreach (DataRow row in table.Rows)
            {
                if (row[Resources.String3] is DBNull || row[Resources.String4] is DBNull)
                    continue;

                var value = ToText(row[Resources.String3]);
                value = value.Trim();

                if (string.Compare(value, Resources.String5, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    channels.Add(ToText(row[Resources.String4]));
                }
                else if (string.Compare(value, Resources.String6, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    units.Add(ToText(row[Resources.String4]));
                }
                else if (string.Compare(value, Resources.String7, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    lows.Add(ToText(row[Resources.String4]));
                }
                else if (string.Compare(value, Resources.String8, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    highs.Add(ToText(row[Resources.String4]));
                }
            }
            var signalInfo = new List<SubSignalInfo>();

            var i = 0;
            var j = 0;
            foreach (var s in channels)
            {
                // An empty channel value is skipped without advancing i, so the next channel takes
                // the same unit slot.
                if (string.IsNullOrEmpty(s) || i >= units.Count)
                    continue;

                unit = units[i];
                if (string.IsNullOrEmpty(unit) || string.Compare(unit, Resources.String9, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    i++;
                    continue;
                }

                var low = string.Empty;
                if (j < lows.Count)
                {
                    low = lows[j];
                }
                var high = string.Empty;
                if (j < highs.Count)
                {
                    high = highs[j];
                }
                // int.Parse throws on a channel value that is not an integer, and the exception
                // reaches the caller.
                signalInfo.Add(new SubSignalInfo(int.Parse(s), unit, low, high));
                i++; j++;
            }
            return signalInfo.ToArray();
        }


        /// <summary>
        /// Always uses the Resources.String10 provider text, whatever the OS bitness, unlike
        /// LoadMdbScorings.
        /// </summary>
        internal static IEnumerable<IScanResult> ScanMdb(string fileName, string name)
        {
            var connectionString = Resources.String10;
            connectionString = connectionString + Resources.String11 + fileName;
            return ScanConnection(connectionString, name, fileName);
        }

        internal static IEnumerable<IScanResult> ScanDatabase(string fileName, string name)
        {
            var connectionString = BuildConnectionString(fileName);
            return ScanConnection(connectionString, name, fileName);
        }

        /// <summary>
        /// The extension is compared in lower case. String12 files use provider String10 on a
        /// 32-bit OS and String16 on a 64-bit OS, while String14 and String15 files always use
        /// String16. Any other extension returns an empty string.
        /// </summary>
        private static string BuildConnectionString(string fileName)
        {
            var extension = Path.GetExtension(fileName).ToLower();
            string connString = string.Empty;
            if (extension == Resources.String12 && !Utilities.Is64BitOS)
            {
                connString = Resources.String10;
                connString = connString + Resources.String11 + fileName;
                connString += Resources.String13;
            }
            else if (extension == Resources.String14 || extension == Resources.String15 ||
                     (Utilities.Is64BitOS && extension == Resources.String12))
            {
                connString = Resources.String16;
                connString = connString + Resources.String11 + fileName;
                connString += Resources.String17;
            }
            return connString;
        }


        /// <summary>
        /// Returns one result covering every channel entry first, then one result per group found
        /// in the table. Groups are created here even when no channel entries belong to them,
        /// unlike the text path.
        /// </summary>
        private static IEnumerable<IScanResult> ScanConnection(string connectionString, string name, string fileName)
        {
            var data = new DataSet();
            string group;

            char[] alphabet = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P' };
            var groupAnimalName = new Dictionary<string, string>();

            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                var adapter = new OleDbDataAdapter(Resources.String20, conn);
                adapter.Fill(data, Resources.String21);
            }

            var signalInfo = ReadSubSignalInfos(data.Tables[Resources.String21]);
            group = string.Empty;
            var subGroups = new List<SubGroup>();

            foreach (DataRow row in data.Tables[Resources.String21].Rows)
            {
                if (row[Resources.String3] is DBNull)
                    continue;

                var value = ToText(row[Resources.String3]);
                value = value.Trim();
                // A String22 row remembers a group name, and a later String23 row closes that
                // group; the name is then cleared so one String22 row yields at most one group.
                if (string.Compare(value.Trim(), Resources.String22, StringComparison.CurrentCultureIgnoreCase) == 0)
                    group = ToText(row[Resources.String4]);

                if (string.Compare(value, Resources.String23, StringComparison.CurrentCultureIgnoreCase) == 0 && !string.IsNullOrEmpty(group))
                {
                    // The SubGroup keeps the untrimmed name, but channel entries are matched
                    // against the trimmed name with a case-sensitive comparison.
                    var subGroup = new SubGroup(group, ToText(row[Resources.String4]));
                    group = group.Trim();
                    foreach (SubSignalInfo subSignalInfo in signalInfo)
                    {
                        if (subSignalInfo.Group == group)
                        {
                            subGroup.Add(subSignalInfo);
                        }
                    }
                    subGroups.Add(subGroup);
                    group = string.Empty;
                }

                // Characters from position 7 onward are parsed as a group number. Numbers 1 to 16
                // map to letters A to P, so 3 gives C.
                if (value.StartsWith(Resources.String24, StringComparison.OrdinalIgnoreCase) && value.Length > 6 &&
                    int.TryParse(value.Substring(7).Trim(), out var gnum))
                {
                    var animalName = ToText(row[Resources.String4]);
                    if (gnum > 0 && gnum <= alphabet.Length && !string.IsNullOrEmpty(animalName))
                    {
                        // Dictionary.Add throws ArgumentException if the same group number appears
                        // twice.
                        groupAnimalName.Add(alphabet[gnum - 1].ToString(), animalName);
                    }
                }
            }

            List<IScanResult> scList = new List<IScanResult> { new GarrezoScanResult(name, signalInfo, fileName) };

            foreach (var subGroup in subGroups)
            {
                if (groupAnimalName.TryGetValue(subGroup.Group, out var animal))
                {
                    subGroup.AnimalName = animal;
                }

                var scanResult = new GarrezoScanResult(name, subGroup, fileName);
                scList.Add(scanResult);
            }
            return scList.ToArray();
        }
        
        /// <summary>
        /// Returns the first group whose name matches case-insensitively, or null.
        /// </summary>
        private static SubGroup FindSubGroup(string groupName, List<SubGroup> subGroups)
        {
            foreach (SubGroup group in subGroups)
            {
                if (string.Compare(groupName, group.Group, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return group;
            }
            return null;
        }

        internal static void LoadScorings(string fileName, string command, ref IScorings scorings, ISignals signals)
        {
            var connString = BuildConnectionString(fileName);
            LoadScoringsFromConnection(connString, command, ref scorings, signals);
        }

        internal static void LoadMdbScorings(string fileName, string command, ref IScorings scorings, ISignals signals)
        {
            // The provider text is chosen from OS bitness alone, not from the file extension.
            string connString = Utilities.Is64BitOS ? Resources.String16 : Resources.String10;
            connString = connString + Resources.String11 + fileName;
            LoadScoringsFromConnection(connString, command, ref scorings, signals);
        }

        /// <summary>
        /// A table with no rows leaves scorings untouched. Otherwise every matching row becomes a
        /// one-second technician note at its time stamp. All notes are placed under a single manual
        /// scoring key with revision 0 stamped with the current time, and they are loaded even when
        /// no row matched.
        /// </summary>
        private static void LoadScoringsFromConnection(string connectionString, string commandPrefix, ref IScorings scorings, ISignals signals)
        {
            string category;
            ScoringLoadResults results;
            bool matched;
            var data = new DataSet();

            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                var adapter = new OleDbDataAdapter(Resources.String26, conn);
                adapter.Fill(data, Resources.String21);
            }

            var table = data.Tables[Resources.String21];
            if (table.Rows.Count <= 0)
                return;

            category = Resources.String27;
            results = new ScoringLoadResults();
            var markers = new MarkerContainer();
            SignalType tType = null;
            // With no signals, the marker type is left null.
            if (signals.Count > 0)
                tType = signals[0].Info.Type;

            foreach (DataRow row in table.Rows)
            {
                matched = false;
                var command = ToText(row[Resources.String28]);
                // An empty prefix accepts every row. Otherwise the trimmed command must start with
                // the prefix, ignoring case, and an empty command never matches.
                if (!string.IsNullOrEmpty(commandPrefix))
                {
                    if (!string.IsNullOrEmpty(command))
                    {
                        command = command.Trim();
                        if (command.StartsWith(commandPrefix, StringComparison.CurrentCultureIgnoreCase))
                            matched = true;
                    }
                }
                else
                    matched = true;

                // Rows whose time text fails ParseWithMultipleFormats are skipped even when the
                // command matched.
                if (matched && GarrezoUtilities.ParseWithMultipleFormats(ToText(row[Resources.String29]), out var timeStamp))
                {
                    var val = ToText(row[Resources.String30]);
                    markers.Add(new Marker(new Period(timeStamp, TimeSpan.FromSeconds(1.0)), FullTypes.Technician.Note, tType,
                        new MarkerProperties(new[] { new MarkerProperty(MarkerProperties.LegacyNotesKey, string.IsNullOrEmpty(val) ? string.Empty : val.Trim()) })));
                }
            }

            var key = new ScoringKey(Resources.String27, category, ScoringType.Manual);
            results.Add(key, markers);
            results.Revisions.Add(new Revision(category, 0, Resources.String27, null, DateTime.Now, new[] { key }, false));
            scorings.Load(results);
        }

        /// <summary>
        /// Null and DBNull become an empty string and a non-empty string is trimmed. Any value that
        /// is not a string comes back as null, because the as cast fails.
        /// </summary>
        private static string ToText(object value)
        {
            if (value == null || value is DBNull)
            {
                return string.Empty;
            }
            var v = value as string;
            if (!string.IsNullOrEmpty(v))
            {
                return v.Trim();
            }
            return v;
        }


        internal static void LoadMdbParameterSignals(string fileName, string tableName, ref ISignals signals)
        {
            string connString = Utilities.Is64BitOS ? Resources.String16 : Resources.String10;
            connString = connString + Resources.String11 + fileName;
            LoadParameterSignalsFromConnection(connString, tableName, ref signals);
        }

        internal static void LoadParameterSignals(string fileName, string tableName, ref ISignals signals)
        {
            var connString = BuildConnectionString(fileName);
            LoadParameterSignalsFromConnection(connString, tableName, ref signals);
        }

        /// <summary>
        /// Reads a parameter description table and a data table on one connection. It adds one
        /// parameter signal per described column and fills each signal from the data rows.
        /// </summary>
        private static void LoadParameterSignalsFromConnection(string connectionString, string tableName, ref ISignals signals)
        {
            if(string.IsNullOrEmpty(tableName))
                tableName = Resources.String31;

            // The table name is appended directly to the query text, so a name containing any of
            // these characters or a double dash stops the load with signals unchanged.
            if (tableName.IndexOfAny(new[] { ';', '\'', '"', '[', ']', '`' }) >= 0 || tableName.Contains("--"))
                return;

            string table1 = Resources.String32 + tableName;
            string table2 = Resources.String33 + tableName;

            var data = new DataSet();

            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                var adapter = new OleDbDataAdapter(table1, conn);
                adapter.Fill(data, Resources.String21);

                adapter = new OleDbDataAdapter(table2, conn);
                adapter.Fill(data, Resources.String34);
            }

            // Rows are ignored until the row whose String35 value equals String50. That row itself
            // is not parsed, and each later row with integer column and input values becomes one
            // ParameterInfo.
            var isDataInParameterSection = false;
            var info = new List<ParameterInfo>();
            foreach (DataRow row in data.Tables[Resources.String21].Rows)
            {
                if (row[Resources.String35] is DBNull)
                    continue;

                var value = ToText(row[Resources.String35]);
                if (string.IsNullOrEmpty(value))
                    continue;

                value = value.Trim();
                if (isDataInParameterSection)
                {
                    var pi = new ParameterInfo();
                    if(!int.TryParse(value, out var tempColumn))
                        continue;

                    pi.Column = tempColumn;
                    if(!int.TryParse(ToText(row[Resources.String30]), out var tempInput))
                        continue;

                    pi.Input = tempInput;
                    pi.Analysis = ToText(row[Resources.String3]);
                    pi.Label = ToText(row[Resources.String4]);
                    pi.Parameter = ToText(row[Resources.String117]);
                    info.Add(pi);
                }

                if (string.Compare(value, Resources.String50, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    isDataInParameterSection = true;
                }
            }

            var parameterSignals = new Dictionary<string, GarrezoParameterSignal>();
            foreach (var parameterInfo in info)
            {
                var ps = new GarrezoParameterSignal(parameterInfo);
                signals.Add(ps);
                // Dictionary.Add throws ArgumentException if two parameters share an ID, after the
                // first of them was already added to signals.
                parameterSignals.Add(parameterInfo.ID, ps);
            }

            foreach (DataRow row in data.Tables[Resources.String34].Rows)
            {
                if (!GarrezoUtilities.ParseWithMultipleFormats(ToText(row[Resources.String29]), out var timeStamp))
                    continue;

                // Each parameter's ID names a column in the data row, and only boxed double values
                // are added, with the row's time stamp.
                foreach (var pair in parameterSignals)
                {
                    var obj = row[pair.Key];
                    if (obj != null && obj is double)
                    {
                        pair.Value.Add((double)obj, timeStamp);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the file twice: ReadSubGroups gets its own stream, and a second stream finds
        /// channel records and group name lists. Any exception ends the second pass, keeping what
        /// was gathered, and the stream is closed in finally. Channels are then attached to groups
        /// by case-insensitive letter match.
        /// </summary>
        internal static IEnumerable<IScanResult> ScanTextFile(string fileName, string name)
        {
            StreamReader stream = null;
            var subSignalInfo = new List<SubSignalInfo>();
            var subGroups = new List<SubGroup>();
            int subSignalNum;
            int num;
            char[] alphabet = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P' };
            var groupAnimalName = new Dictionary<string, string>();

            try
            {
                stream = File.OpenText(fileName);
                ReadSubGroups(subGroups, stream);
                stream.Close();

                stream = File.OpenText(fileName);
                while (stream.Peek() >= 0)
                {
                    String line = stream.ReadLine();
                    if (!string.IsNullOrEmpty(line) &&
                        line.IndexOf(Resources.String36, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // The channel number is parsed only when the line splits into exactly two
                        // parts on ':'; otherwise it stays -1 and no entry is made.
                        var array = line.Split(':');
                        subSignalNum = -1;
                        if (array.Length == 2)
                        {
                            subSignalNum = int.Parse(array[1]);
                        }


                        // The layout after the marker line is fixed: skip 1 line, read the group
                        // line (first character kept), skip 2, read the label line, skip 13, and
                        // read the unit line, which is the 19th line after the marker.
                        stream.ReadLine();
                        string group = stream.ReadLine();
                        if (!string.IsNullOrEmpty(group) && group.Length > 1)
                            group = group.Substring(0, 1);

                        stream.ReadLine();
                        stream.ReadLine();
                        string signalLabel = stream.ReadLine();
                        for (num = 0; num < 13; num++)
                        {
                            stream.ReadLine();
                        }


                        //read signal Units
                        String unit = stream.ReadLine();
                        // Units longer than two characters are cut to their first three.
                        if (!string.IsNullOrEmpty(unit) && unit.Length > 2)
                            unit = unit.Substring(0, 3);

                        if (subSignalNum >= 0 && !string.IsNullOrEmpty(unit))
                        {
                            var ss = new SubSignalInfo(subSignalNum, unit, group, signalLabel);
                            subSignalInfo.Add(ss);
                        }
                    }

                    // The next 16 lines are taken as names for groups A to P in order. An empty
                    // line still uses up its letter, so a gap shifts no later names.
                    if (line.IndexOf(Resources.String37, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        for (num = 0; num < alphabet.Length; num++)
                        {
                            var animalName = stream.ReadLine();
                            if (!string.IsNullOrEmpty(animalName))
                            {
                                groupAnimalName.Add(alphabet[num].ToString(), animalName.Trim());
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            foreach (var info in subSignalInfo)
            {
                foreach (var group in subGroups)
                {
                    if (string.Compare(info.Group, group.Group, StringComparison.CurrentCultureIgnoreCase) == 0)
                        group.Add(info);
                }
            }
            var scList = new List<IScanResult>();
            scList.Add(new GarrezoScanResult(name, subSignalInfo.ToArray(), fileName));
            foreach (var subGroup in subGroups)
            {
                if (groupAnimalName.TryGetValue(subGroup.Group, out var animal))
                {
                    subGroup.AnimalName = animal;
                }

                // Groups without any channel entries get no result of their own, but the first
                // result still lists every channel.
                if (subGroup.SignalInfos.Length > 0)
                {
                    var sc = new GarrezoScanResult(name, subGroup, fileName);
                    scList.Add(sc);
                }
            }
            return scList.ToArray();
        }

        /// <summary>
        /// Works as a small state machine over lines containing Resources.String38. When the value
        /// after ':' equals String39, the following lines are collected as lower-cased headings.
        /// Any other value starts a new group bag named by that value. Lines after a group line
        /// fill that bag by position: with headings a, b, the lines x, y give a = x and b = y.
        /// </summary>
        private static void ReadSubGroups(List<SubGroup> subGroups, StreamReader stream)
        {
            int columnIndex;
            var bag = new PropertyBag();
            var bags = new List<PropertyBag>();
            var headings = new List<string>();
            var hitHeadings = false;
            columnIndex = 0;
            string line;
            while (stream.Peek() >= 0)
            {
                line = stream.ReadLine().Trim();
                // Only lines with a ':' part change state; a String38 line without one falls
                // through and is treated as data or a heading.
                if (line.Trim().IndexOf(Resources.String38, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    var array = line.Split(':');
                    if (array.Length > 1)
                    {
                        if (array[1].Trim() == Resources.String39)
                        {
                            hitHeadings = true;
                            continue;
                        }
                        hitHeadings = false;
                        columnIndex = 0;
                        bag = new PropertyBag();

                        bag[Resources.String40] = array[1].Trim();
                        bags.Add(bag);
                        continue;
                    }
                }
                // Headings accumulate across every heading section and are never cleared, so
                // positions keep counting from the first heading.
                if (hitHeadings)
                {
                    headings.Add(line.Trim().ToLower());
                    continue;
                }

                // Lines before the first group line fill the initial bag, which was never added to
                // bags and so produces no group.
                if (bag != null)
                {
                    if (columnIndex < headings.Count)
                    {
                        bag[headings[columnIndex]] = line.Trim();
                    }
                    columnIndex++;
                }
                // Reading stops once more than 100 lines follow the latest group line, which
                // bounds the scan of long files.
                if (columnIndex > 100)
                    break;
            }

            // Only bags holding a String40 value become groups, and String41 is looked up under
            // its own spelling against the lower-cased headings.
            foreach (var info in bags)
            {
                if (info.ValueExists(Resources.String40))
                {
                    var animal = info.ValueExists(Resources.String41) ? info[Resources.String41] as string : string.Empty;
                    subGroups.Add(new SubGroup(info[Resources.String40] as string, animal));
                }
            }
        }
    }
}
