/*
 * Decodes sample values from a data response packet. The byte at dataTypeOffset, less 0x20, holds
 * a 3-bit recording type in bits 0 to 2 and a 4-bit resolution in bits 3 to 6. Together these
 * choose how many payload bytes form one sample and how each sample is scaled. Every payload byte
 * from rawDataOffset onward is also offset by 0x20. A failure at any step sets PacketError and
 * either leaves Data null or fills it with zeros. Timestamp and Description are set in every case.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Responses {
    public abstract class DataResponse: ResponsePacket {
        private TrackitRecordingType rtype;
        private TrackitRecordingResolution rres;
        private Int32[] data;
        private DateTime timestamp;
        private int _packetNumber;
        /// <summary>
        /// Leaves every field at its default, so Data is null.
        /// </summary>
        protected DataResponse() { }

        protected DataResponse(ResponsePacket packet, int dataTypeOffset, int rawDataOffset, DateTime timestamp) : base(packet) {
            Timestamp = timestamp;
            // The last byte is never counted as payload; with 12 bytes and rawDataOffset 4, the
            // payload size is 7.
            if (RawBytes.Count > rawDataOffset + 1) {
                // Subtraction binds tighter than &, so this is (byte - 0x20) & 0x07. For byte
                // 0x4B, 0x2B gives type 3 and resolution (0x28 >> 3) = 5.
                Int32 _type = RawBytes[dataTypeOffset] - 0x20 & 0x07;
                if (Enum.IsDefined(typeof(TrackitRecordingType),_type)) {
                    Type = (TrackitRecordingType)_type;
                    Int32 _rslt = (RawBytes[dataTypeOffset] - 0x20 & 0x78) >> 3;
                    if (Enum.IsDefined(typeof(TrackitRecordingResolution),_rslt)) {
                        Resolution = (TrackitRecordingResolution)_rslt;
                        Int32 _size = RawBytes.Count - (rawDataOffset + 1);
                        switch (Type) {
                            //  NOTE: normally _size should be even for two byte resolution. However, because many ASCII
                            //      characters are skipped, the effective byte count gets truncated. As a result, we need to
                            //      drop a trailing odd byte if we get one. 
                            case TrackitRecordingType.LowRateLowByteAndStoreRes03:
                            case TrackitRecordingType.LowRateHighByteAndPlotRes03:
                            case TrackitRecordingType.HighRateHighLowBytesAndPlotRes03:
                                // Integer division turns a payload of 7 bytes into 3 samples.
                                _size /= 2;
                                data = new Int32[_size];
                                for (int i = 0; i < _size; ++i) {
                                    Int32 hi = RawBytes[rawDataOffset + (2 * i)] - 0x20;
                                    Int32 lo = RawBytes[rawDataOffset + (2 * i + 1)] - 0x20;

                                    Int16 sldata;
                                    switch (Resolution) {
                                        case TrackitRecordingResolution.Bit12:
                                            // Shift binds looser than +, so this is (hi * 64 + lo)
                                            // << 4; hi 1 and lo 2 give 1056. In the default
                                            // unchecked context the Int16 cast keeps the low 16
                                            // bits, so hi 32 and lo 0 give 32768, which becomes
                                            // -32768.
                                            sldata = (Int16)(hi * 64 + lo << 4);
                                            break;

                                        case TrackitRecordingResolution.Bit13:
                                            sldata = (Int16)(hi * 96 + lo << 3);
                                            break;

                                        case TrackitRecordingResolution.Bit14:
                                            sldata = (Int16)(hi * 128 + lo << 2);
                                            break;

                                        case TrackitRecordingResolution.Bit15:
                                            sldata = (Int16)(hi * 192 + lo << 1);
                                            break;

                                        case TrackitRecordingResolution.Bit8:
                                        case TrackitRecordingResolution.Bit6:
                                        case TrackitRecordingResolution.Bit7:
                                        case TrackitRecordingResolution.Bit6Gain16:
                                        case TrackitRecordingResolution.Bit7Gain16:
                                        default:
                                            sldata = 0x00;
                                            // The loop keeps going, so every sample in the packet
                                            // becomes 0 and the error stays set.
                                            PacketError = PacketErrorEnum.InvalidDataTypeAndResolutionCombo;
                                            break;
                                    }

                                    Data[i] = Convert.ToInt32(sldata);
                                }
                                break;

                            case TrackitRecordingType.LowRateHighByteAndPlotRes47:
                            case TrackitRecordingType.HighRateHighByteAndPlotRes47:
                                Data = new Int32[_size];
                                for (int i = 0; i < _size; ++i) {
                                    // One byte per sample; hi 5 gives 5120 for Bit6, 320 for
                                    // Bit6Gain16, 2560 for Bit7 and 160 for Bit7Gain16.
                                    Int32 hi = RawBytes[rawDataOffset + i] - 0x20;
                                    Int16 stdata;
                                    switch (Resolution) {
                                        case TrackitRecordingResolution.Bit6:
                                            stdata = (Int16)(hi * 64 << 4);
                                            break;

                                        case TrackitRecordingResolution.Bit6Gain16:
                                            stdata = (Int16)((hi * 64 << 4) / 16);
                                            break;

                                        case TrackitRecordingResolution.Bit7:
                                            stdata = (Int16)(hi * 128 << 2);
                                            break;

                                        case TrackitRecordingResolution.Bit7Gain16:
                                            stdata = (Int16)((hi * 128 << 2) / 16);
                                            break;

                                        case TrackitRecordingResolution.Bit12:
                                        case TrackitRecordingResolution.Bit13:
                                        case TrackitRecordingResolution.Bit14:
                                        case TrackitRecordingResolution.Bit15:
                                        case TrackitRecordingResolution.Bit8:
                                        default:
                                            stdata = 0x00;
                                            PacketError = PacketErrorEnum.InvalidDataTypeAndResolutionCombo;
                                            break;
                                    }

                                    Data[i] = Convert.ToInt32(stdata);
                                }
                                break;

                            case TrackitRecordingType.HighRateHighMidLowByteAndPlotRes8:
                                _size /= 3;
                                Data = new Int32[_size];

                                for (int i = 0; i < _size; ++i) {
                                    Int32 hi = RawBytes[rawDataOffset + 3 * i] - 0x20;
                                    Int32 mi = RawBytes[rawDataOffset + 3 * i + 1] - 0x20;
                                    Int32 lo = RawBytes[rawDataOffset + 3 * i + 2] - 0x20;

                                    // This parses as (hi * 5 * 8192 + mi * 3 * 64 + lo) << 1; hi 1
                                    // with mi and lo 0 gives 81920.
                                    Data[i] = hi * 5 * 8192 + mi * 3 * 64 + lo << 1;
                                    // Shifting left by 8 and dividing by 256 sign-extends bit 23.
                                    // The division is exact because the low 8 bits are zero, so
                                    // 0x800000 becomes -8388608 while 81920 stays unchanged.
                                    Data[i] <<= 8;
                                    Data[i] = Convert.ToInt32(Data[i]) / 256;
                                }
                                break;

                            default:
                                // Reached by types that are defined in the enum but not handled
                                // above; Data stays null.
                                PacketError = PacketErrorEnum.InvalidPacketDataType;
                                break;
                        }
                    } else {
                        PacketError = PacketErrorEnum.InvalidPacketDataResolution;
                    }
                } else {
                    PacketError = PacketErrorEnum.InvalidPacketDataType;
                }
            } else {
                PacketError = PacketErrorEnum.IncorrectPayloadLength;
            }
            Description = "Data Response";
        }
        /// <summary>
        /// Used only during decoding and never exposed.
        /// </summary>
        private TrackitRecordingType Type {
            get { return rtype; }
            set { rtype = value; }
        }
        private TrackitRecordingResolution Resolution {
            get { return rres; }
            set { rres = value; }
        }
        public Int32[] Data {
            get { return data; }
            private set { data = value; }
        }
        public DateTime Timestamp {
            get { return timestamp; }
            private set { timestamp = value; }
        }
        /// <summary>
        /// Not set by the constructor, so it stays 0 until a caller assigns it.
        /// </summary>
        public int PacketNumber {
            get { return _packetNumber; }
            set { _packetNumber = value; }
        }
    }
}
