/*
 * Parses the fixed header of a recording from an open stream into a FileHeader, and turns its
 * per-lead values into channel templates. ReadHeader reads fields strictly in stream order, 522
 * bytes in all, then the variable block, and then recomputes the variable block number. A null
 * stream, a signature mismatch or any thrown exception yields null instead of an error. Each
 * helper consumes a fixed byte count, so the order of calls in ReadHeader fixes the layout.
 */
using System;
using System.IO;
using System.Text;

internal static class FileHeaderReader
{
    internal static FileHeader ReadHeader(FileStream fs)
    {
        try
        {
            if (fs == null)
            {
                return null;
            }
            // The reader is never disposed, so fs stays open and owned by the caller; on success
            // its position is just past the variable block.
            BinaryReader br = new BinaryReader(fs);
            string magicString;
            // Fewer than 8 bytes give a shorter string, which fails the signature check below.
            byte[] bytes = br.ReadBytes(8);
            magicString = System.Text.Encoding.ASCII.GetString(bytes);
            if (magicString != StringResolver.GetString(1924112162))
            {
                return null;
            }
            FileHeader _mISHNE = new FileHeader();
            _mISHNE.magicString(magicString);
            _mISHNE.magicNumber(br.ReadUInt16());
            _mISHNE.variableBlockSize(br.ReadInt32());
            _mISHNE.variableBlockNumber(br.ReadInt32());
            _mISHNE.staticBlockNumber(br.ReadInt32());
            _mISHNE.fullBlockNumber(br.ReadInt32());
            _mISHNE.channelNumber(br.ReadInt16());
            _mISHNE.patientFirstName(GetStringFromBinary(br, 40));
            _mISHNE.patientLastName(GetStringFromBinary(br, 40));
            _mISHNE.patientID(GetStringFromBinary(br, 20));
            _mISHNE.sex(br.ReadInt16());
            _mISHNE.resolution(br.ReadInt16());
            _mISHNE.recordStart(ReadCTime(br));
            _mISHNE.recordEnd(ReadCTimeForRecord(br));
            _mISHNE.recordBirth(ReadCTimeForRecord(br));
            _mISHNE.recordRecord(ReadCTimeForOriginalRecordTime(br));
            _mISHNE.leadMode(br.ReadInt16());
            _mISHNE.leadType(ReadShortArray(br, 12));
            _mISHNE.lFrequency(ReadShortArray(br, 12));
            _mISHNE.hFrequency(ReadShortArray(br, 12));
            _mISHNE.duration(br.ReadInt16());
            _mISHNE.machine(GetStringFromBinary(br, 40));
            _mISHNE.machineVersion(br.ReadInt16());
            _mISHNE.manufacturer(GetStringFromBinary(br, 80));
            _mISHNE.reserved(GetStringFromBinary(br, 80));
            _mISHNE.leadDescription(br.ReadBytes(88));
            // Bytes left after the 522-byte header. The read below takes the smaller of this and
            // the declared block size; a negative declared size makes ReadBytes throw, so the
            // header comes back null.
            long remainingBytes = Math.Max(0L, br.BaseStream.Length - br.BaseStream.Position);
            _mISHNE.reservedII(br.ReadBytes((int)Math.Min((long)_mISHNE.variableBlockSize(), remainingBytes)));
            // Must run last, because it needs variableBlockSize and leadMode already set.
            UpdateMISHNE(_mISHNE, br);
            return _mISHNE;
        }
        catch (Exception)
        {
            return null;
        }
    }
    /// <summary>
    /// Replaces the stored count with the data byte count divided by 2 * leadMode, using integer
    /// division. Example: a 10,522-byte stream with block size 0 and leadMode 2 gives (10522 - 522)
    /// / 4 = 2500. A leadMode of 0 throws DivideByZeroException, which ReadHeader turns into null.
    /// </summary>
    private static void UpdateMISHNE(FileHeader _mISHNE, BinaryReader br)
    {
        int valueOfVariable = (int)((br.BaseStream.Length - (_mISHNE.variableBlockSize() + 522)) / (2 * _mISHNE.leadMode()));
        _mISHNE.variableBlockNumber(valueOfVariable);
        return;
    }
    /// <summary>
    /// Reads consecutive little-endian shorts; running out of bytes throws EndOfStreamException.
    /// </summary>
    private static short[] ReadShortArray(BinaryReader br, int arrayLenght)
    {
        short[] returnValue = new short[arrayLenght];
        for (int i = 0; i < arrayLenght; i++)
        {
            returnValue[i] = br.ReadInt16();
        }
        return returnValue;
    }
    /// <summary>
    /// Any negative part gives 1 January 2000. Otherwise the DateTime constructor validates the
    /// parts, so a zero or out-of-range part throws and ReadHeader returns null. Example: 15, 3,
    /// 1998 gives 15 March 1998.
    /// </summary>
    private static DateTime ReadCTime(BinaryReader br)
    {
        short d = br.ReadInt16();
        short m = br.ReadInt16();
        short y = br.ReadInt16();
        if (d < 0 || m < 0 || y < 0)
        {
            return new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
        }
        else
        {
            return new DateTime(y, m, d, 0, 0, 0, DateTimeKind.Unspecified);
        }
    }
    private static DateTime ReadCTimeForRecord(BinaryReader br)
    {
        short d = br.ReadInt16();
        short m = br.ReadInt16();
        short y = br.ReadInt16();
        if (d < 0 || m < 0 || y < 0)
        {
            return new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
        }
        else
        {
            return new DateTime(y, m, d, 0, 0, 0, DateTimeKind.Unspecified);
        }
    }
    /// <summary>
    /// Places the three shorts as hour, minute and second, so an hour above 23 or a minute or
    /// second above 59 throws. Example: 14, 30, 5 gives 14:30:05.
    /// </summary>
    private static DateTime ReadCTimeForOriginalRecordTime(BinaryReader br)
    {
        short d = br.ReadInt16();
        short m = br.ReadInt16();
        short y = br.ReadInt16();
        if (d < 0 || m < 0 || y < 0)
        {
            return new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
        }
        else
        {
            return new DateTime(2000, 1, 1, d, m, y, DateTimeKind.Unspecified);
        }
    }
    /// <summary>
    /// A short read returns an empty string rather than partial text. NULs are trimmed from both
    /// ends only, so any embedded NULs remain.
    /// </summary>
    private static string GetStringFromBinary(BinaryReader br, int count)
    {
        byte[] thisBytes = br.ReadBytes(count);
        if (thisBytes.Length != count)
        {
            return string.Empty;
        }
        else
        {
            return System.Text.Encoding.ASCII.GetString(thisBytes).Trim('\0');
        }
    }
    /// <summary>
    /// Codes missing from the registry fall back to EKG; an index outside leadType throws, because
    /// nothing here catches it.
    /// </summary>
    internal static string GetSignalTypeName(FileHeader thisIshne, int index)
    {
        int thisChVal = thisIshne.leadType()[index];
        if (SignalTypeRegistry.SignalTypes.ContainsKey(thisChVal))
        {
            return SignalTypeRegistry.SignalTypes[thisChVal].ToString();
        }
        else
        {
            return Lorvitor.ComponentModel.SignalTypes.EKG.ToString();
        }
    }
    /// <summary>
    /// Prefers the registered sub type and falls back to the main type when the sub type is null or
    /// empty.
    /// </summary>
    internal static string GetSignalSubTypeName(FileHeader thisIshne, int index)
    {
        int thisChVal = thisIshne.leadType()[index];
        if (SignalTypeRegistry.SignalTypes.ContainsKey(thisChVal))
        {
            Lorvitor.ComponentModel.SignalType st = SignalTypeRegistry.SignalTypes[thisChVal];
            if (string.IsNullOrEmpty(st.SubType))
            {
                return st.MainType;
            }
            else
            {
                return st.SubType;
            }
        }
        else
        {
            return Lorvitor.ComponentModel.SignalTypes.EKG.ToString();
        }
    }
    /// <summary>
    /// The product 32767 * entry stays within int range for any short. Example: an entry of 1000
    /// gives 0.032767.
    /// </summary>
    internal static double GetScale(FileHeader thisIshne, int index)
    {
        return 32767 * thisIshne.hFrequency()[index] * 0.000000001;
    }
    internal static Lorvitor.ComponentModel.ChannelTemplate CreateChannelTemplate(FileHeader thisIshne, int index)
    {
        // Scale divides GetScale by 32767 again, leaving entry * 1e-9, so 1000 becomes 0.000001;
        // the four custom properties copy header text and the duration.
        Lorvitor.ComponentModel.ChannelTemplate ch = new Lorvitor.ComponentModel.ChannelTemplate()
        {
            Format = Lorvitor.ComponentModel.DataFormat.Int16,
            Type = Lorvitor.ComponentModel.SignalType.Parse(GetSignalTypeName(thisIshne, index)),
            Label = GetSignalSubTypeName(thisIshne, index),
            Unit = StringResolver.GetString(1924112099),
            ChannelNumber = index,
            Offset = 0,
            Scale = GetScale(thisIshne, index) / 32767,
            SamplingRate = thisIshne.machineVersion(),
            Name = StringResolver.GetString(1924112123),
            CustomProperties = {
                [StringResolver.GetString(1924112079)] = thisIshne.reserved(),
                [StringResolver.GetString(1924112046)] = thisIshne.duration().ToString(),
                [StringResolver.GetString(1924112058)] = thisIshne.manufacturer(),
                [StringResolver.GetString(1924112005)] = thisIshne.machine()
            },
        };
        return ch;
    }
}
