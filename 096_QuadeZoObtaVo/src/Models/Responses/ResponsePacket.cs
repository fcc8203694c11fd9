/*
 * Collects a received packet one byte at a time and, once Complete is called, checks its framing
 * and reads the packet type from its second byte. AddRawByte appends bytes until Complete locks
 * the buffer. Complete then checks for at least five bytes, a first byte of 28 and a last byte of
 * 13, and records the result in PacketError and FramingVerified. The copy constructor copies
 * another packet's bytes and completes the copy at once, so its state is worked out again from
 * those bytes. Dispose drops the byte buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public class ResponsePacket : ITrackitPacket, IComPacket, IDisposable
    {
        protected static readonly log4net.ILog Log =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private const int PacketNameLength = 20;
        private const int MinPacketLength = 5;

        private PacketTypeEnum _packetType = PacketTypeEnum.Unknown;

        private bool _isDisposed = false;

        public string Name
        {
            get
            {
                // Short names are padded and long ones cut, so Name is always exactly 20
                // characters; an 8-character type name gets 12 trailing spaces.
                var cmdName = PacketType.ToString().PadRight(PacketNameLength);
                return cmdName.Substring(0, Math.Min(cmdName.Length, PacketNameLength));
            }
        }

        protected List<byte> RawBytes;

        /// <summary>
        /// List.ToArray returns a new array, so callers that change it do not change RawBytes.
        /// </summary>
        public byte[] PacketBytes => RawBytes.ToArray();

        public int ByteCount => RawBytes.Count;

        public PacketTypeEnum PacketType => _packetType;

        private void SetPacketType(PacketTypeEnum type)
        {
            _packetType = type;
        }

        private bool _framingVerified;

        public bool FramingVerified => _framingVerified;

        private void SetFramingVerified(bool verified)
        {
            _framingVerified = verified;
        }

        private bool _unknownValidPacket;

        public bool UnknownValidPacket
        {
            get => _unknownValidPacket;
            set => _unknownValidPacket = value;
        }

        private PacketErrorEnum _packetError = PacketErrorEnum.None;

        public PacketErrorEnum PacketError
        {
            get => _packetError;
            set => _packetError = value;
        }

        private bool _complete = false;

        public bool IsComplete => _complete;

        private void SetComplete(bool complete)
        {
            _complete = complete;
        }

        public ResponsePacket()
        {
            RawBytes = new List<byte>();
        }

        protected ResponsePacket(PacketTypeEnum packetType)
        {
            SetPacketType(packetType);
            RawBytes = new List<byte>();
        }

        protected ResponsePacket(ResponsePacket packet)
        {
            SetPacketType(packet.PacketType);
            RawBytes = new List<byte>();
            RawBytes.AddRange(packet.PacketBytes);
            // Complete parses the copied bytes again, so PacketError, FramingVerified and possibly
            // PacketType come from the bytes rather than from the source packet.
            Complete();
        }

        private string _description;

        public string Description
        {
            get => _description;
            set => _description = value;
        }

        PacketTypeEnum ITrackitPacket.PacketType
        {
            get => PacketType;
            // Only code using the ITrackitPacket interface can set the type; the public PacketType
            // property is read-only.
            set => SetPacketType(value);
        }

        /// <summary>
        /// If packet not complete, add a byte to the PacketBytes
        /// </summary>
        /// <param name="dataByte">byte (int)</param>
        /// <returns>True if successfully added, false if not/already complete</returns>
        public bool AddRawByte(byte dataByte)
        {
            // Once the packet is complete, bytes are rejected so the parsed state stays in step
            // with the buffer.
            if (!IsComplete)
            {
                RawBytes.Add(dataByte);
                return true;
            }

            return false;
        }

        private void SetPacketType(byte type)
        {
            // A byte value that is not defined in the enum leaves the type Unknown and sets the
            // InvalidPacketType error.
            if (Enum.IsDefined(typeof(PacketTypeEnum), (int) type))
            {
                SetPacketType((PacketTypeEnum) (int) type);
            }
            else
            {
                SetPacketType(PacketTypeEnum.Unknown);
                PacketError = PacketErrorEnum.InvalidPacketType;
            }
        }

        /// <summary>
        /// Declare that the packet is complete, which typically includes packet parsing
        /// </summary>
        public void Complete()
        {
            if (!IsComplete)
            {
                // Below five bytes only the length error is set; FramingVerified and PacketType
                // keep their earlier values.
                if (RawBytes.Count < MinPacketLength)
                {
                    PacketError = PacketErrorEnum.IncorrectPayloadLength;
                }
                else if (RawBytes[0] == 28)
                {
                    if (RawBytes[RawBytes.Count - 1] == 13)
                    {
                        // Framing verified
                        SetFramingVerified(true);
                        PacketError = PacketErrorEnum.None;
                    }
                    else
                    {
                        SetFramingVerified(false);
                        PacketError = PacketErrorEnum.EndCharacterNotFound;
                    }

                    // The type is read from index 1 even when the end byte is missing, and an
                    // undefined type replaces the error just set; bytes 28, 99, 0, 0, 13 with 99
                    // undefined give FramingVerified true but PacketError InvalidPacketType.
                    SetPacketType(RawBytes[1]);
                }
                else
                {
                    SetFramingVerified(false);
                    PacketError = PacketErrorEnum.StartCharacterNotFound;
                }

                // The packet is marked complete even when it fails, so a failed packet also stops
                // taking bytes, and a second call to Complete does nothing.
                SetComplete(true);
            }
        }

        public virtual byte[] GetPayloadBytes()
        {
            return RawBytes.ToArray();
        }

        public string ToByteString()
        {
            // Produces hyphen-separated hex pairs, such as "1C-01-0D".
            return BitConverter.ToString(RawBytes.ToArray(), 0, RawBytes.Count);
        }

        //
        // IDisposable
        //
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    // After disposal RawBytes is null, so PacketBytes, ByteCount, AddRawByte and
                    // Complete throw a NullReferenceException.
                    RawBytes = null;
                }

                _isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
