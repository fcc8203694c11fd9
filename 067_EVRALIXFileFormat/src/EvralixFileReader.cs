/*
 * Parses EVRALIX binary files: waveform files become sessions of one EVRALIXWaveformSignal, and
 * parameter files add values to EVRALIXParameterSignal entries in a Signals collection. Each file
 * is a header followed by tridefine blocks (marker byte 30). In waveform files these blocks hold
 * waveform info records (marker 31), each followed by a burst of sample bytes. In parameter files
 * they hold value records (marker 33), with the values XOR-masked from version 5 on. The Read*
 * methods advance a shared byte cursor passed by ref, which the load methods compare against the
 * file size and the tridefine links to find where blocks end. LoadSignal does not read samples; it
 * records where each burst starts and how many samples it holds, so the samples can be read later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BraneRix.DataEngine;
using System.IO;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.EVRALIXFileFormat;

internal sealed class EvralixFileReader
{

    /// <summary>
    /// Load a waveform signal from list of files (ordered refer to creation time)
    /// </summary>
    /// <param name="files"></param>
    /// <param name="signalLabel">Label of Signal</param>
    /// <param name="dataBits">Number of data bits per sample</param>
    /// <returns></returns>
    public static Signal LoadSignal(string[] files, string signalLabel, int dataBits)
    {
        BinaryReader br;
        EVRALIXWaveformInfo waveInfo;
        EVRALIXWaveformSignal signal = null;
        SortedList<long, long> frames;
        EVRALIXWaveformInfo nextInfo;
        long fileSize;
        EVRALIXTridefine tridef;
        long sessionSamples;
        int sessionCount;
        EVRALIXFileHeader fileHeader;
        long cursor;
        bool complete;
        // Keyed by file size. A file that scanned as exactly one complete session stores its
        // sample count and frame map here, and a later file of the same size whose tridefine has
        // no link reuses them instead of being scanned.
        SortedList<long, uint> knownSampleCounts = new SortedList<long, uint>();
        SortedList<long, object> knownFrames = new SortedList<long, object>();
        foreach (string f in files)
        {
            // Counts sessions opened in this file only; the caching rule at the end needs exactly
            // one.
            sessionCount = 0;
            br = Lorvitor.SystemUtilities.FileReader.GetFileReader(f);
            // A file that cannot be opened is skipped, and the remaining files are still loaded.
            if (br != null)
            {
                frames = new SortedList<long, long>();
                try
                {
                    cursor = 0;
                    fileSize = br.BaseStream.Length;
                    // Files under 40 bytes are skipped before any header read, so they never
                    // create a signal or a session.
                    if (fileSize < 40)
                    {
                        br.Close();
                        continue;
                    }

                    fileHeader = ReadFileHeader(br, ref cursor, true);

                    // The FileLoadException is swallowed by the catch at the bottom of the loop,
                    // so a file of another type is skipped and the sessions already loaded are
                    // kept.
                    if (fileHeader.ID != EVRALIXEnums.DataFileType.Waveform)
                    {
                        throw new FileLoadException("Wrong file type", f);
                    }

                    // Each pass handles one tridefine block; it is left by continue when the block
                    // links onward, or by break.
                    while (br.BaseStream.Position < fileSize)
                    {
                        tridef = ReadTridefine(br, ref cursor, true, (int)fileHeader.Version);
                        // Leading waveform info records with no burst data are skipped, each
                        // taking its 8 trailing bytes along, until one with data is found or the
                        // cursor reaches the next tridefine.
                        do
                        {
                            waveInfo = ReadWaveformInfo(br, ref cursor, (int)fileHeader.Version);
                            if (waveInfo.BurstLength == 0)
                            {
                                br.BaseStream.Seek(waveInfo.BurstLength + 8, SeekOrigin.Current);
                                cursor = br.BaseStream.Position;
                            }
                            if (cursor >= tridef.Link && tridef.Link != 0)
                            {
                                break;
                            }
                        } while (waveInfo.BurstLength == 0);

                        if (signal == null)
                        {
                            // The signal is created once, from the first usable file: its first
                            // bin, masking on for version 5 and later, and its full scale. Later
                            // files do not change these.
                            signal = new EVRALIXWaveformSignal(tridef.Bins[0], fileHeader.Version >= 5, dataBits, (double)waveInfo.FullScale);
                        }

                        // Scans when the block links onward or this file size has no cached
                        // result; otherwise the cached branch below runs.
                        if (tridef.Link != 0 || !knownSampleCounts.ContainsKey(fileSize))
                        {
                            sessionSamples = waveInfo.NumberOfSamples;
                            complete = true;
                            if (waveInfo.BurstLength > 0)
                            {
                                signal.NewSession(waveInfo);
                                sessionCount++;
                                // The key is the stream position just after the info record, i.e.
                                // the start of the burst bytes, and the value is the sample count
                                // of that burst.
                                frames.Add(br.BaseStream.Position, waveInfo.NumberOfSamples);
                                br.BaseStream.Seek(waveInfo.BurstLength + 8, SeekOrigin.Current);
                            }

                            while (cursor < fileSize)
                            {
                                // A next byte of 30 marks the start of another tridefine, which
                                // ends the record scan for this block.
                                if (br.PeekChar() == 30)
                                {
                                    break;
                                }
                                try
                                {
                                    // Any read failure here, such as a wrong marker or the end of
                                    // the stream, flags the scan as incomplete so the file is not
                                    // cached.
                                    nextInfo = ReadWaveformInfo(br, ref cursor, (int)fileHeader.Version);
                                    if (nextInfo.BurstLength > 0)
                                    {
                                        TimeSpan delta = nextInfo.Time - waveInfo.EndTime;
                                        // A record starts a new session when the pause since the
                                        // previous burst ended is longer than the record's own
                                        // duration. Example: the previous burst ends at 10:00:00
                                        // and the next is 2 s long; if it starts at 10:00:05 the 5
                                        // s gap opens a new session, but at 10:00:01 it is
                                        // appended.
                                        if (delta > nextInfo.Duration)
                                        {
                                            // The finished session is flushed with its total
                                            // sample count and frame map before a fresh map is
                                            // started for the new one.
                                            signal.AddSessionFileEntry(f, sessionSamples, frames);
                                            frames = new SortedList<long, long>();
                                            frames.Add(br.BaseStream.Position, nextInfo.NumberOfSamples);
                                            signal.NewSession(nextInfo);
                                            sessionCount++;
                                            sessionSamples = nextInfo.NumberOfSamples;
                                        }
                                        else
                                        {
                                            frames.Add(br.BaseStream.Position, nextInfo.NumberOfSamples);
                                            sessionSamples += nextInfo.NumberOfSamples;
                                        }
                                        // Only records with data move the reference point, so a
                                        // gap is measured from the last burst that had samples.
                                        waveInfo = nextInfo;
                                    }
                                    // Every record is skipped past its burst plus 8 bytes, whether
                                    // or not it had data.
                                    br.BaseStream.Seek(nextInfo.BurstLength + 8, SeekOrigin.Current);
                                    cursor = br.BaseStream.Position;
                                }
                                catch
                                {
                                    complete = false;
                                    break;
                                }
                            }

                            if (frames.Count > 0)
                            {
                                // Flushes the last open session of this block.
                                signal.AddSessionFileEntry(f, sessionSamples, frames);
                            }
                            if (tridef.Link > 0)
                            {
                                // Jumps to the linked tridefine and resumes the outer loop there
                                // with an empty frame map.
                                br.BaseStream.Seek(tridef.Link, SeekOrigin.Begin);
                                frames = new SortedList<long, long>();
                                continue;
                            }
                            // Only files holding exactly one session whose scan reached the end
                            // without error are cached: sample count and frame map together.
                            if (sessionCount == 1 && complete)
                            {
                                // This point is reached only when the block has no link, and so
                                // only when the size was not yet cached, so the Add cannot meet a
                                // duplicate key.
                                knownSampleCounts.Add(fileSize, (uint)sessionSamples);
                                knownFrames.Add(fileSize, frames);
                            }
                            // A block with no link ends the file.
                            break;
                        }

                        // Cached path: a session is opened from this file's first data record, and
                        // the file entry reuses the sample count and the same frame map object
                        // cached for the earlier file.
                        signal.NewSession(waveInfo);
                        signal.AddSessionFileEntry(f, knownSampleCounts[fileSize], (SortedList<long, long>)knownFrames[fileSize]);
                        break;
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    br.Close();
                }
            }
        }
        // Null when no file got as far as creating the signal.
        return signal;
    }


    /// <summary>
    /// Load File Header
    /// </summary>
    /// <param name="br"></param>
    /// <param name="bytesRead"></param>
    /// <param name="readReserved"></param>
    /// <returns></returns>
    public static EVRALIXFileHeader ReadFileHeader(BinaryReader br, ref long bytesRead, bool readReserved)
    {
        // The first two bytes are an ASCII type code; any code other than the three accepted ones
        // gives null instead of a header.
        string id = Encoding.ASCII.GetString(br.ReadBytes(2));
        //We only accept waveform, parameter and Historic files
        if (id != EVRALIXEnums.DataFileType.Waveform && id != EVRALIXEnums.DataFileType.Parameter && id != EVRALIXEnums.DataFileType.History)
        {
            return null;
        }
        ushort version = br.ReadUInt16();
        ushort gen = br.ReadUInt16();
        uint fileSize = br.ReadUInt32();
        // 10 bytes so far: 2 for the type code, 2 for the version, 2 for the generator and 4 for
        // the size.
        bytesRead += 10;
        if (readReserved)
        {
            // Skipping the 8 reserved bytes brings a full header to 18 bytes.
            br.BaseStream.Seek(8, SeekOrigin.Current);
            bytesRead += 8;
        }

        return new EVRALIXFileHeader(id, version, (EVRALIXEnums.Generator)gen, fileSize);
    }

    /// <summary>
    /// Load Tridefine
    /// </summary>
    /// <param name="br"></param>
    /// <param name="bytesRead"></param>
    /// <param name="loadReserved"></param>
    /// <returns></returns>
    public static EVRALIXTridefine ReadTridefine(BinaryReader br, ref long bytesRead, bool loadReserved, int version)
    {
        EVRALIXTridefine tridef;
        int i;
        byte genID = br.ReadByte();
        // A tridefine must start with marker byte 30; anything else means the stream is not at a
        // block start.
        if (genID != 30)
        {
            throw new FileLoadException("Wrong Waveform information header specified " + genID.ToString());
        }
        uint trimSize = br.ReadUInt32();
        //Reserved (2 bytes, currently unused)
        br.BaseStream.Seek(2, SeekOrigin.Current);
        DateTime date = EVRALIXUtilities.TimeStampToDateTime(br.ReadUInt32(), version);
        uint link = br.ReadUInt32();
        // 15 fixed bytes: 1 for the marker, 4 for the size, 2 reserved, 4 for the time stamp and 4
        // for the link. The two strings that follow add their own lengths to the cursor.
        bytesRead += 15;
        string veh = EVRALIXUtilities.ReadString(br, ref bytesRead);
        string tt = EVRALIXUtilities.ReadString(br, ref bytesRead);
        tridef = new EVRALIXTridefine(trimSize, date, link, veh, tt);
        // The bin count is a single byte, so a block holds at most 255 bins.
        byte nbins = br.ReadByte();
        bytesRead += 1;
        for (i = 0; i < nbins; i++)
        {
            EVRALIXBin bin = ReadBin(br, ref bytesRead);
            tridef.Bins.Add(bin);
        }
        if (loadReserved)
        {
            // Waveform files call this with the 8 trailing reserved bytes skipped; parameter files
            // pass false and read their records straight after the bins.
            br.BaseStream.Seek(8, SeekOrigin.Current);
            bytesRead += 8;
        }

        return tridef;
    }

    /// <summary>
    /// Load a bin category
    /// </summary>
    /// <param name="br"></param>
    /// <param name="bytesRead"></param>
    /// <returns></returns>
    public static EVRALIXBin ReadBin(BinaryReader br, ref long bytesRead)
    {
        // A 4-byte index, then name and description strings whose lengths ReadString adds to the
        // cursor.
        uint index = br.ReadUInt32();
        bytesRead += 4;
        string name = EVRALIXUtilities.ReadString(br, ref bytesRead);
        string des = EVRALIXUtilities.ReadString(br, ref bytesRead);
        return new EVRALIXBin(index, name, des);
    }

    /// <summary>
    /// Load waveform information
    /// </summary>
    /// <param name="br"></param>
    /// <param name="bytesRead"></param>
    /// <returns></returns>
    public static EVRALIXWaveformInfo ReadWaveformInfo(BinaryReader br, ref long bytesRead, int version)
    {
        byte genID = br.ReadByte();
        // Waveform info records must start with marker byte 31; the exception is what ends the
        // record scan in LoadSignal.
        if (genID != 31)
        {
            throw new FileLoadException("Wrong Waveform information header specified " + genID.ToString());
        }
        uint size = br.ReadUInt32();
        //Reserved (2 bytes, currently unused)
        br.BaseStream.Seek(2, SeekOrigin.Current);
        DateTime date = EVRALIXUtilities.TimeStampToDateTime(br.ReadUInt32(), version);

        EVRALIXEnums.WaveformState state = (EVRALIXEnums.WaveformState)br.ReadByte();
        ushort fullScale = br.ReadUInt16();
        uint numberOfSamples = br.ReadUInt32();
        uint samplingRate = br.ReadUInt32();
        byte zero = br.ReadByte();
        float delta = br.ReadSingle();
        bytesRead += 25;
        return new EVRALIXWaveformInfo(size, date, state, fullScale, numberOfSamples, samplingRate, zero, delta);
    }

    /// <summary>
    /// Load the parameter signals of a parameter file into the signal collection
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="signals"></param>
    /// <param name="newSession"></param>
    public static void LoadParameters(string fileName, Signals signals, ref bool newSession)
    {
        BinaryReader br;
        int i;
        long cursor;
        EVRALIXParameterSignal[] parameters;
        string dataType;
        EVRALIXTridefine tridef;
        int j;
        EVRALIXFileHeader fileHeader;
        int k;
        SortedList<string, int> typeCounts;
        DateTime sampleTime;
        byte count;
        long fileSize;
        // The stream is opened here directly, and the finally block closes it whether loading
        // succeeds or throws.
        FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        br = new BinaryReader(stream);
        try
        {
            cursor = 0;
            fileSize = br.BaseStream.Length;
            fileHeader = ReadFileHeader(br, ref cursor, true);
            // A wrong file type is not caught here, so the exception reaches the caller.
            if (fileHeader.ID != EVRALIXEnums.DataFileType.Parameter)
            {
                throw new FileLoadException(StringDecoder.LookUpString(2056493122), fileName);
            }

            while (cursor < fileSize)
            {
                tridef = ReadTridefine(br, ref cursor, false, (int)fileHeader.Version);
                // One parameter signal per bin, in bin order; a record's n-th value belongs to the
                // n-th bin.
                parameters = new EVRALIXParameterSignal[tridef.Bins.Count];
                typeCounts = new SortedList<string, int>();
                for (i = 0; i < parameters.Length; i++)
                {
                    dataType = tridef.Bins[i].DataType;
                    // Repeated data types are made unique: the first keeps its name, and the
                    // second and third get a suffix followed by 1 and 2.
                    if (!typeCounts.ContainsKey(dataType))
                    {
                        typeCounts.Add(dataType, 0);
                    }
                    else
                    {
                        typeCounts[dataType] = typeCounts[dataType] + 1;
                        dataType = dataType + StringDecoder.LookUpString(2056493180) + typeCounts[dataType].ToString();
                    }
                    // A signal already present under that name is reused, so later blocks and
                    // files append to the same parameter signal.
                    ISignal existing = signals[dataType];
                    if (existing == null)
                    {
                        tridef.Bins[i].DataType = dataType;
                        parameters[i] = new EVRALIXParameterSignal(tridef.Bins[i]);
                        signals.Add((ISignal)parameters[i]);
                    }
                    else
                    {
                        parameters[i] = (EVRALIXParameterSignal)existing;
                    }
                    if (newSession)
                    {
                        // Each parameter opens a new session only while the caller's flag is set.
                        parameters[i].NewSession();
                    }
                }

                if (tridef.Link == 0)
                {
                    // Once a block without a link is read, the ref flag is cleared, so later calls
                    // continue the same sessions until the caller sets it again.
                    newSession = false;
                }

                while (cursor < fileSize)
                {
                    byte recordId = br.ReadByte();
                    // Record id 255 is an 8-byte filler record: its id plus 7 skipped bytes.
                    if (recordId == 255)
                    {
                        br.BaseStream.Seek(7, SeekOrigin.Current);
                        cursor += 8;
                    }
                    else
                    {
                        // Any id other than 33 ends this block's records, and reading resumes at
                        // the tridefine link.
                        if (recordId != 33)
                        {
                            cursor = tridef.Link;
                            br.BaseStream.Seek(tridef.Link, SeekOrigin.Begin);
                            break;
                        }
                        uint recordSize = br.ReadUInt32();
                        br.BaseStream.Seek(2, SeekOrigin.Current);
                        uint recordStamp = br.ReadUInt32();
                        DateTime recordTime = EVRALIXUtilities.TimeStampToDateTime(recordStamp, (int)fileHeader.Version);
                        uint sampleStamp = br.ReadUInt32();
                        sampleTime = EVRALIXUtilities.TimeStampToDateTime(sampleStamp, (int)fileHeader.Version);
                        count = br.ReadByte();
                        // 16 header bytes: 1 for the id, 4 for the size, 2 reserved, and 4 each
                        // for the two time stamps, with the count byte counted inside.
                        cursor += 16;
                        if (fileHeader.Version >= 5)
                        {
                            // From version 5 on, the value bytes are XOR-masked with one key byte
                            // derived from the sample stamp and the record size.
                            byte key = EVRALIXUtilities.ComputeKeyByte(sampleStamp, recordSize);
                            float[] values = ReadMaskedValues(br, count, key);
                            for (j = 0; j < count; j++)
                            {
                                // A failure for one value, such as a record holding more values
                                // than there are bins, drops only that value.
                                try
                                {
                                    // The gap check runs before each value is added, against the
                                    // time of the value being added.
                                    parameters[j].CheckSampleGap(sampleTime);
                                    parameters[j].AddParameter(values[j], sampleTime, recordTime);
                                }
                                catch
                                {
                                }
                            }
                        }
                        else
                        {
                            for (k = 0; k < count; k++)
                            {
                                float value = br.ReadSingle();
                                try
                                {
                                    parameters[k].CheckSampleGap(sampleTime);
                                    parameters[k].AddParameter(value, sampleTime, recordTime);
                                }
                                catch
                                {
                                }
                            }
                        }
                        // Each value takes 4 bytes, masked or not.
                        cursor += 4 * count;
                    }
                }
            }
        }
        finally
        {
            stream.Close();
            br.Close();
        }
    }

    /// <summary>
    /// Read a number of masked float values
    /// </summary>
    /// <param name="br"></param>
    /// <param name="count"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    private static float[] ReadMaskedValues(BinaryReader br, byte count, byte key)
    {
        float[] values = new float[count];
        // Every byte of the block is unmasked with the same key before any float is built, so the
        // XOR applies byte by byte rather than per value.
        byte[] raw = br.ReadBytes(count * 4);
        for (int i = 0; i < raw.Length; i++)
        {
            raw[i] ^= key;
        }
        for (int j = 0; j < values.Length; j++)
        {
            // Every 4 bytes become one float in the machine's byte order. If the stream held fewer
            // than count*4 bytes, BitConverter throws on the first missing value.
            values[j] = BitConverter.ToSingle(raw, j * 4);
        }
        return values;
    }
}
