/*
 * Parses and builds the type-254 channel information packet: a fixed block of numeric fields, then
 * four strings located by one-byte start offsets that count from the first byte after that block.
 * The stream constructor reads the fixed fields in order. It then takes each string's length as
 * the gap to the next offset, and the signal type string runs to the end of the payload. The value
 * constructor only stores fields for device emulation, and GetSerializedPacket writes them back
 * out in read order. ToChannelTemplate turns the fields into a ChannelTemplate, deriving the scale
 * from numerator, denominator and the full-scale range of the data type.
 */
using System;
using System.Text;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet with channel information
    /// </summary>
    public class LorvitorPacketChannelInfo : LorvitorPacket
    {
        /// <summary>
        /// Base size of payload - channel information may contain string which will vary
        /// </summary>
        private const int PacketPayloadBasesize =
              1                 // Channel id
            + 1                 // Type of data
            + 1                 // Polarity / point
            + 1                 // Coupling
            + 4                 // Offset
            + 4                 // Scale Denominator
            + 4                 // Scale Numerator
            + 2                 // Sample Rate
            + 1                 // Filtering
            + 1                 // UnitAddress
            + 1                 // NameAddress
            + 1                 // LabelAddress
            + 1;                // SignalTypeAddress

        private readonly int _sampleRate;
        private readonly string _unit;
        private readonly string _label;
        private readonly string _name;
        private readonly string _signalType;
        private readonly int _offset;
        private readonly int _scaleDenom;
        private readonly int _scaleNom;

        /// <summary>
        /// Channel Nr
        /// </summary>
        private int _channelId;
        private readonly uint _dataType;
        private readonly uint _polarity;
        private readonly uint _coupling;
        private readonly uint _filtering;

        /// <summary>
        /// Sample Rate of channel
        /// </summary>
        public int SampleRate
        {
            get { return _sampleRate; }
        }

        /// <summary>
        /// Channel Identification
        /// </summary>
        public int ChannelId
        {
            get { return _channelId; }
        }

        public int RecordingChannelID { get; set; }

        public uint DataType
        {
            get { return _dataType; }
        }

        public DataFormat DataFormat
        {
            get { return GetDataFormat(DataType); }
        }

        public uint Polarity
        {
            get { return _polarity; }
        }

        public uint Coupling
        {
            get { return _coupling; }
        }

        public uint Filtering
        {
            get { return _filtering; }
        }

        public int Offset
        {
            get { return _offset; }
        }

        public int ScaleDenom
        {
            get { return _scaleDenom; }
        }

        public int ScaleNom
        {
            get { return _scaleNom; }
        }

        public string Unit
        {
            get { return _unit; }
        }

        public string Label
        {
            get { return _label; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string SignalType
        {
            get { return _signalType; }
        }

        /// <summary>
        /// Create the packet from stream data
        /// </summary>
        public LorvitorPacketChannelInfo(LorvitorRawDataContainer data) :
            base(254, data.PayloadSize)
        {
            // Position before the fixed block; compared with the position after it to work out how
            // many payload bytes remain for the strings.
            var readPointerPreRead = (uint)data.PointerPos;

            _channelId = data.ReadUnsignedByte();
            _dataType = data.ReadUnsignedByte();
            _polarity = data.ReadUnsignedByte();
            _coupling = data.ReadUnsignedByte();
            // The unchecked casts turn four-byte values above int.MaxValue into negative ints.
            _offset = (int)data.ReadUnsignedInt();
            _scaleDenom = (int)data.ReadUnsignedInt();
            _scaleNom = (int)data.ReadUnsignedInt();
            _sampleRate = data.ReadUnsignedShort();
            _filtering = data.ReadUnsignedByte();

            // These offsets are relative to the position right after the fixed block, not absolute
            // positions in the container.
            int unitStart = data.ReadUnsignedByte();
            int nameStart = data.ReadUnsignedByte();
            int labelStart = data.ReadUnsignedByte();
            int signalTypeStart = data.ReadUnsignedByte();

            int readPointerPostRead = data.PointerPos;

            // Payload bytes left after the fixed block. Example: payload 40 with the 23-byte block
            // read leaves 17; with signalTypeStart 12 the signal type gets 17 - 12 = 5 bytes.
            var signalTypeBytes = (uint)data.PayloadSize - ((uint)readPointerPostRead - readPointerPreRead);

            // Example offsets unit 0, name 4, label 9, signal type 12 give lengths 4, 5 and 3 for
            // unit, name and label.
            _unit = ReadStringAt(data, readPointerPostRead + unitStart, nameStart - unitStart);
            _name = ReadStringAt(data, readPointerPostRead + nameStart, labelStart - nameStart);
            _label = ReadStringAt(data, readPointerPostRead + labelStart, signalTypeStart - labelStart);
            _signalType = ReadStringAt(data, readPointerPostRead + signalTypeStart, (int)signalTypeBytes - signalTypeStart);
        }

        /// <summary>
        /// Clamps the seek to the container length and the length to 0..RemainingSize. Offsets that
        /// go backwards or past the end then ask for zero or fewer bytes instead of reading outside
        /// the container.
        /// </summary>
        private static string ReadStringAt(LorvitorRawDataContainer data, int position, int length)
        {
            data.Seek(Math.Min(position, (int)data.Length));
            return data.ReadString(Math.Max(0, Math.Min(length, (int)data.RemainingSize)));
        }

        /// <summary>
        /// Construct the packet - used to setup a device to emulate a second generation device (do not use externaly)
        /// </summary>
        public LorvitorPacketChannelInfo(int channelId, uint dataType, uint polarity, uint coupling, int offset, int scaleDenom, int scaleNom,
            int sampleRate, uint filtering, string unit, string name, string label, string signalType) :
        base(254, (uint)(PacketPayloadBasesize + unit.Length + name.Length + label.Length + signalType.Length + 4))
        {
            // Strings are kept as given; the size passed to the base counts their characters plus
            // four, not their UTF-8 byte lengths.
            _channelId = channelId;
            _dataType = dataType;
            _polarity = polarity;
            _coupling = coupling;
            _offset = offset;
            _scaleDenom = scaleDenom;
            _scaleNom = scaleNom;
            _sampleRate = sampleRate;
            _filtering = filtering;
            _unit = unit;
            _name = name;
            _label = label;
            _signalType = signalType;
        }

        public override byte[] GetSerializedPacket()
        {
            // CreateSerializedData comes from the base class; the fields below follow the same
            // order the stream constructor reads them.
            var data = CreateSerializedData();

            data.WriteByte((byte)_channelId);
            data.WriteByte((byte)_dataType);
            data.WriteByte((byte)_polarity);
            data.WriteByte((byte)_coupling);
            data.WriteLeInt(_offset);
            data.WriteLeInt(_scaleDenom);
            data.WriteLeInt(_scaleNom);
            // The short cast keeps the low 16 bits, so rates up to 65535 round-trip through the
            // unsigned read.
            data.WriteLeShort((short)_sampleRate);
            data.WriteByte((byte)Filtering);

            // Each offset adds the previous string's UTF-8 byte length plus one terminator byte.
            // Example: unit "uV", name "Fp1", label "EEG" give 3, 7 and 11. The byte casts below
            // keep only the low 8 bits of these sums.
            var unitStart = ByteUtilities.GetEncodedLength(_unit, Encoding.UTF8) + 1;
            var nameAddress = unitStart + ByteUtilities.GetEncodedLength(_name, Encoding.UTF8) + 1;
            var labelAddress = nameAddress + ByteUtilities.GetEncodedLength(_label, Encoding.UTF8) + 1;

            data.WriteByte(0);                          // Pad
            data.WriteByte((byte)unitStart);
            data.WriteByte((byte)nameAddress);
            data.WriteByte((byte)labelAddress);

            // Strings follow the offsets in unit, name, label, signal type order, all UTF-8.
            data.WriteString(_unit, Encoding.UTF8);
            data.WriteString(_name, Encoding.UTF8);
            data.WriteString(_label, Encoding.UTF8);
            data.WriteString(_signalType, Encoding.UTF8);

            return data.GeneratePacket();
        }

        /// <summary>
        /// A name starting with "imp_" in any case wins over polarity, so "IMP_Fp1" with polarity 1
        /// still gives Impedance. Otherwise any nonzero polarity gives Rereference.
        /// </summary>
        private SourceType GetSourceType()
        {
            if (Name.StartsWith("imp_",
                StringComparison.OrdinalIgnoreCase))
            {
                return SourceType.Impedance;
            }

            if (Polarity != 0)      // Single-ended == 0
            {
                return SourceType.Rereference;
            }

            return SourceType.UniPolarRaw;
        }

        /// <summary>
        /// Returns the full-scale sample value for a data type code. Codes without a case here,
        /// such as 1 and 10, keep the Int16 value 32767. Example: code 2 gives 8388607.
        /// </summary>
        private static double GetScalingRange(uint type)
        {
            const double int16Range = 32767;

            double channelRange = int16Range;

            switch (type)
            {
                case 5: // 16 bit pcm
                case 4: // Int16
                    channelRange = int16Range;
                    break;
                case 0: // PCMU - U-law
                    channelRange = 127;
                    break;
                case 2: // Int24
                    channelRange = (Math.Pow(2, 23) - 1);
                    break;
                case 3: // Int32
                    channelRange = 2147483647;
                    break;
                case 6: // UInt8
                    channelRange = 255;
                    break;
                case 7: // UInt16
                    channelRange = 65535;
                    break;
                case 8: // UInt24
                    channelRange = Math.Pow(2, 24) - 1;
                    break;
                case 9: // UInt32
                    channelRange = 4294967295;
                    break;
            }
            return channelRange;
        }

        /// <summary>
        /// Code 4 and every unlisted code fall to the Int16 default; code 10 maps to Float here
        /// even though GetScalingRange has no case for it.
        /// </summary>
        private static DataFormat GetDataFormat(uint channelType)
        {
            switch (channelType)
            {
                case 5: //16 bit pcm
                    return DataFormat.Int16;

                case 0: //PCMU - U-law
                    return DataFormat.ByteMuLaw;

                case 2: //Int24
                    return DataFormat.Int24;

                case 3: //Int32
                    return DataFormat.Int32;

                case 6: //UInt8
                    return DataFormat.UByte;

                case 7: //UInt16
                    return DataFormat.UInt16;

                case 8: //UInt24
                    return DataFormat.UInt24;

                case 9: //UInt32
                    return DataFormat.UInt32;

                case 10: //Float32
                    return DataFormat.Float;

                default: //Int16
                    return DataFormat.Int16;
            }
        }

        public ChannelTemplate ToChannelTemplate(string deviceName, string deviceSerial)
        {
            // Units per count: numerator over denominator over full scale. Example: 1000000 / 1 /
            // 32767 for type 4 gives about 30.52. The double cast makes a zero denominator yield
            // infinity or NaN rather than throwing.
            var range = (double)ScaleNom / ScaleDenom / GetScalingRange(DataType);
            range = DoubleUtils.DoubleToMaximumScalePrecision(range);

            // Offset is multiplied by the same per-count scale, and the signal type string is
            // parsed into the SignalType value here.
            var template = new ChannelTemplate
            {
                Source = string.Empty,
                DeviceID = deviceName,
                DeviceSerial = deviceSerial,
                Format = GetDataFormat(DataType),
                Label = Label,
                Type = Lorvitor.ComponentModel.SignalType.Parse(SignalType),
                SamplingRate = SampleRate,
                Scale = range,
                Offset = range*Offset,
                IsBipolar = Polarity != 0,
                ChannelNumber = ChannelId,
                Unit = Unit,
                SourceType = GetSourceType()
                
            };

            // For second-gen device ids, bipolar is cleared unless the name starts with "BP".
            // SourceType was already set from polarity, so it can stay Rereference even when
            // IsBipolar ends up false.
            if (DeviceUtilities.DeviceIdIsSecondGen(deviceName) && !Name.StartsWith("BP") && Polarity != 0)
            {
                template.IsBipolar = false;
            }

            // Type 5 channels are the only ones tagged for audio compression.
            if (this.DataType == 5) //16 bit pcm so is audio and wanted to flag ACA channels for compression
                template.CustomProperties["Audio_Compression"] = true;

            return template;
        }

        public override string ToString()
        {
            // Same ratio as ToChannelTemplate but without DoubleToMaximumScalePrecision, so the
            // text can show more digits than the template's Scale.
            var range = (double)ScaleNom / ScaleDenom / GetScalingRange(DataType);

            var sb = new StringBuilder();
            sb.AppendFormat("Label : {0}\r\n", Label);
            sb.AppendFormat("Type : {0}\r\n", SignalType);
            sb.AppendFormat("SampleRate : {0}\r\n", SampleRate);
            sb.AppendFormat("Scale : {0}\r\n", range);
            sb.AppendFormat("ChannelNumber : {0}\r\n", ChannelId);

            return sb.ToString();
        }
    }
}
