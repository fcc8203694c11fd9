/*
 * Decodes a channel description package and turns it into a ChannelTemplate. The payload holds
 * fixed fields in bytes 0–22, followed by four text fields. Single bytes are read directly and
 * multi-byte integers through BitConverter in the machine's byte order. The texts are read through
 * DataPackage.GetString at start positions stored in bytes 19–22, counted from byte 23. The
 * channel type byte drives both the full-scale divisor in Scale and the sample format in
 * ToChannelTemplate, and both tables use the same type codes.
 */
using System;
using System.Text;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class ChannelInfoPackage : DataPackage
    {
        public ChannelInfoPackage()
        {
        }

        public int ChannelID
        {
            get
            {
                return this.Payload[0];
            }
        }

        public byte ChannelType
        {
            get
            {
                return this.Payload[1];
            }
        }

        public byte Polarity
        {
            get
            {
                return this.Payload[2];
            }
        }

        public byte Coupling
        {
            get
            {
                return this.Payload[3];
            }
        }

        public int Offset
        {
            get
            {
                return BitConverter.ToInt32(this.Payload, 4);
            }
        }

        public double Scale
        {
            get
            {
                // Divides the integer at byte 12 by the integer at byte 8 times the full scale of
                // the channel type. For example, 5000 and 1 on a default type give 5000 / 32767 ≈
                // 0.1526. The product is computed in double, so it can't overflow int, and a zero
                // at byte 8 gives infinity or NaN rather than an exception.
                return (double)BitConverter.ToInt32(this.Payload, 12) / (BitConverter.ToInt32(this.Payload, 8) * ChannelInfoPackage.GetFullScale(this.ChannelType));
            }
        }

        /// <summary>
        /// Returns the largest raw magnitude for a type code, matching the formats in
        /// GetDataFormat. It gives 127 for Byte, 2^23 and 2^31−1 for Int24 and Int32, and 255,
        /// 65535, 2^24 and 2^32−1 for the unsigned sizes. Type 5 (Float) gives 1, and every other
        /// code gives 32767.
        /// </summary>
        private static double GetFullScale(byte channelType)
        {
            double fullScale = 32767;
            if (channelType == 5)
                fullScale = 1;
            else if (channelType == 0)
                fullScale = 127;
            else if (channelType == 2)
                fullScale = Math.Pow(2, 23);
            else if (channelType == 3)
                fullScale = Math.Pow(2, 31) - 1;
            else if (channelType == 6)
                fullScale = 255;
            else if (channelType == 7)
                fullScale = 65535;
            else if (channelType == 8)
                fullScale = Math.Pow(2, 24);
            else if (channelType == 9)
                fullScale = Math.Pow(2, 32) - 1;
            return fullScale;
        }

        public int SamplingRate
        {
            get
            {
                // Unsigned 16-bit value at bytes 16–17, so the rate ranges from 0 to 65535.
                return BitConverter.ToUInt16(this.Payload, 16);
            }
        }

        public byte Filter
        {
            get
            {
                return this.Payload[18];
            }
        }

        public string Unit
        {
            get
            {
                // Each text ends one byte before the next text's start, dropping the separator
                // byte. For example, UnitOffset 0 and NameOffset 3 read the two bytes at 23–24.
                // The offsets must ascend, or the length goes negative and GetString throws.
                return this.GetString(23 + this.UnitOffset, this.NameOffset - this.UnitOffset - 1);
            }
        }

        public string Name
        {
            get
            {
                return this.GetString(23 + this.NameOffset, this.LabelOffset - this.NameOffset - 1);
            }
        }

        public string Label
        {
            get
            {
                return this.GetString(23 + this.LabelOffset, this.SignalTypeOffset - this.LabelOffset - 1);
            }
        }

        public string SignalType
        {
            get
            {
                // The last text has no following offset, so it runs to the end of the payload
                // minus the final byte.
                return this.GetString(23 + this.SignalTypeOffset, this.Payload.Length - this.SignalTypeOffset - 23 - 1);
            }
        }

        public int UnitOffset
        {
            get
            {
                // Offsets are single bytes, so every text starts at most 255 bytes past byte 23.
                return this.Payload[19];
            }
        }

        public int NameOffset
        {
            get
            {
                return this.Payload[20];
            }
        }

        public int LabelOffset
        {
            get
            {
                return this.Payload[21];
            }
        }

        public int SignalTypeOffset
        {
            get
            {
                return this.Payload[22];
            }
        }

        public override string ToString()
        {
            // Evaluates every property, so a payload too short for any field throws here.
            return string.Format("ID: {0}, TYPE: {1}, Offset: {2}, Scale: {3}, Rate: {4}, Unit: {5}, Name: {6}, Label: {7}, SignalType: {8}" + ", FILTER: {9}", this.ChannelID, this.ChannelType, this.Offset, this.Scale, this.SamplingRate, this.Unit, this.Name, this.Label, this.SignalType, this.Filter);
        }

        public ChannelTemplate ToChannelTemplate(string deviceName, string deviceSerial)
        {
            ChannelTemplate channelTemplate = new ChannelTemplate();
            // Joins device name and serial with an underscore, e.g. "Amp" and "12" give "Amp_12".
            channelTemplate.Source = deviceName + "_" + deviceSerial;
            channelTemplate.Format = this.GetDataFormat(this.ChannelType);
            channelTemplate.Label = this.Label;
            channelTemplate.Type = BraneRix.ComponentModel.SignalType.Parse(this.SignalType);
            channelTemplate.SamplingRate = this.SamplingRate;
            channelTemplate.Scale = this.Scale;
            // The raw offset is multiplied by Scale so the template offset is in the same units as
            // scaled samples. For example, raw offset 100 with Scale 0.01 gives 1.0.
            channelTemplate.Offset = this.Scale * this.Offset;
            channelTemplate.IsBipolar = this.Polarity != 0;
            channelTemplate.ChannelNumber = this.ChannelID;
            channelTemplate.Unit = this.Unit;
            channelTemplate.SourceType = this.GetSourceType();
            // Type 5 is the Float format in GetDataFormat, and such channels are also flagged with
            // the IsVDC custom property.
            if (this.ChannelType == 5)
                channelTemplate.CustomProperties["IsVDC"] = true;
            return channelTemplate;
        }

        /// <summary>
        /// The name test runs first, so a channel whose name starts with CapBank (in any case)
        /// stays CapBank even when polarity is nonzero. Otherwise nonzero polarity gives Voltage
        /// and zero gives EMS.
        /// </summary>
        private SourceType GetSourceType()
        {
            if (this.Name.StartsWith("CapBank", StringComparison.OrdinalIgnoreCase))
                return SourceType.CapBank;
            if (this.Polarity != 0)
                return SourceType.Voltage;
            return SourceType.EMS;
        }

        /// <summary>
        /// Maps the type code to a sample format. Unlisted codes, such as 1 and 4, fall to Int16,
        /// the same default that gives 32767 in GetFullScale.
        /// </summary>
        private DataFormat GetDataFormat(byte channelType)
        {
            switch (channelType)
            {
                case 0:
                    return DataFormat.Byte;
                case 2:
                    return DataFormat.Int24;
                case 3:
                    return DataFormat.Int32;
                case 5:
                    return DataFormat.Float;
                case 6:
                    return DataFormat.UByte;
                case 7:
                    return DataFormat.UInt16;
                case 8:
                    return DataFormat.UInt24;
                case 9:
                    return DataFormat.UInt32;
                default:
                    return DataFormat.Int16;
            }
        }

        /// <summary>
        /// Static factory returning this subtype as a DataPackage; it hides the base CreatePackage
        /// of the same name.
        /// </summary>
        public static DataPackage CreatePackage()
        {
            return new ChannelInfoPackage();
        }
    }
}
