/*
 * Holds one packet's payload bytes and type, and acts as both a cursor-based reader and writer
 * over that payload and the framer that adds a header. Builders get a container from
 * CreateSerializedData, write fields in wire order, then call GeneratePacket. Parsers receive a
 * filled container and read fields in the same order. Reads, writes, Seek and SkipBytes all share
 * one position, _readPointer, so each call continues where the previous one stopped.
 */
using Lorvitor.ComponentModel;
using System;
using System.Text;



namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    public class LorvitorRawDataContainer
    {
        private readonly uint _packetType;
        private int _readPointer;
        /// <summary>
        /// The caller's array is kept rather than copied, so writes land in it and its length fixes
        /// the payload size.
        /// </summary>
        private readonly byte[] _payload;

        public LorvitorRawDataContainer(byte[] payload, uint packetType)
        {
            this._payload = payload;
            this._packetType = packetType;
        }

        public uint PayloadSize
        {
            get { return (uint)_payload.Length; }
        }

        public uint PacketType
        {
            get { return _packetType; }
        }

        public uint CalculateChecksum()
        {
            return CalculateChecksum(_payload, _packetType);
        }

        /// <summary>
        /// Sums a seed of 165, the packet type, both size bytes and every payload byte, then keeps
        /// the low 16 bits. For example, type 3 with payload {1, 2} gives 165 + 3 + 0 + 2 + 1 + 2 =
        /// 173.
        /// </summary>
        public static uint CalculateChecksum(byte[] data, uint packetType)
        {
            int datalen = data.Length;
            uint size_msb = (uint)(datalen >> 8);
            uint size_lsb = (uint)(datalen & 0xff);
            uint size = packetType + size_msb + size_lsb;

            uint checksum = 165 + size;

            uint len = (uint)data.Length;

            for (int i = 0; i < len; i++)
            {
                checksum += (uint)(data[i] & 0xFF);
            }

            return 0xffff & checksum;

        }

        /// <summary>
        /// Adds a seed of 90 to both checksum bytes, the low type byte and both size bytes, then
        /// keeps the low 8 bits. Continuing the example, 90 + 0 + 173 + 3 + 0 + 2 = 268, which is
        /// stored as 12.
        /// </summary>
        public static uint CalculateHeaderChecksum(uint pktChecksum, uint pktType, uint pktSize)
        {
            uint sum = (uint)90 + ((pktChecksum >> 8) & 0xff) + (pktChecksum & 0xff) + (pktType & 0xff) + ((pktSize >> 8) & 0xff) + (pktSize & 0xff);
            return (uint)(sum & 0xff);

        }




        /// <summary>
        /// Byte 0 is the header checksum, bytes 1 and 2 are the payload checksum low byte first,
        /// byte 3 is the type, and bytes 4 and 5 are the size low byte first. The payload is then
        /// copied in at offset PACKET_HEADER_SIZE.
        /// </summary>
        public byte[] GeneratePacket()
        {
            uint pktsize = (uint)_payload.Length;
            uint checksum = CalculateChecksum();

            uint headerchecksum = CalculateHeaderChecksum(checksum, this.PacketType, pktsize);
            byte[] bytes = new byte[LorvitorPacket.PACKET_HEADER_SIZE + _payload.Length];

            bytes[0] = (byte)headerchecksum;

            bytes[1] = (byte)(0xff & checksum);
            bytes[2] = (byte)(0xff & checksum >> 8);


            bytes[3] = (byte)PacketType;



            bytes[4] = (byte)(0xff & (pktsize));
            bytes[5] = (byte)(0xff & (pktsize >> 8));



            Array.Copy(_payload, 0, bytes, LorvitorPacket.PACKET_HEADER_SIZE, _payload.Length);
            return bytes;
        }

        /// <summary>
        /// Sets the shared position absolutely, while SkipBytes moves it relatively. Neither checks
        /// bounds, so a bad position shows up only at the next read or write.
        /// </summary>
        public void Seek(int position)
        {
            _readPointer = position;
        }

        public int PointerPos
        {
            get { return _readPointer; }
        }

        public int Length
        {
            get { return _payload.Length; }
        }

        public int RemainingSize
        {
            get { return Length - PointerPos; }
        }

        public void SkipBytes(int numBytes)
        {
            _readPointer += numBytes;
        }

        public void WriteByte(Byte b)
        {
            ByteUtilities.WriteByte(_payload, _readPointer, b);
            ++_readPointer;
        }
        public void WriteLeShort(short number)
        {
            ByteUtilities.WriteLeShort(_payload, _readPointer, number);
            _readPointer += 2;
        }

        public void WriteLeInt(int number)
        {
            ByteUtilities.WriteLeInt(_payload, _readPointer, number);
            _readPointer += 4;
        }


        public void WriteLeLong(long number)
        {
            ByteUtilities.WriteLeLong(_payload, _readPointer, number);
            _readPointer += 8;
        }

        /// <summary>
        /// Copies the encoded bytes and then a zero delimiter, so a string of n encoded bytes
        /// advances the position by n + 1.
        /// </summary>
        public void WriteString(string s, Encoding charset)
        {
            byte[] bytes = charset.GetBytes(s);
            Array.Copy(bytes, 0, _payload, _readPointer, bytes.Length);
            _readPointer += bytes.Length;
            //write delimiter
            WriteByte(0);
        }

        public void WriteBytes(byte[] bytes)
        {
            Array.Copy(bytes, 0, _payload, _readPointer, bytes.Length);
            _readPointer += bytes.Length;
        }

        public Byte ReadUnsignedByte()
        {
            Byte result = ByteUtilities.ReadUnsignedByte(_payload, _readPointer);
            ++_readPointer;
            return result;
        }

        public UInt16 ReadUnsignedShort()
        {
            UInt16 result = ByteUtilities.ReadUnsignedShort(_payload, _readPointer);
            _readPointer += 2;
            return result;
        }

        public UInt32 ReadUnsignedInt()
        {
            UInt32 result = ByteUtilities.ReadUnsignedInt(_payload, _readPointer);
            _readPointer += 4;
            return result;
        }

        public UInt64 ReadUnsignedLong()
        {
            UInt64 result = ByteUtilities.ReadUnsignedLong(_payload, _readPointer);
            _readPointer += 8;
            return result;
        }

        /// <summary>
        /// Unlike the other readers, this goes through BitConverter rather than ByteUtilities, so
        /// the eight bytes are read in the machine's byte order.
        /// </summary>
        public Int64 ReadLong()
        {
            Int64 result = BitConverter.ToInt64(_payload, _readPointer);
            _readPointer += 8;
            return result;
        }

        /// <summary>
        /// Checks the destination first and then the remaining payload, throwing an IOException
        /// before anything is copied; on success it returns length.
        /// </summary>
        public int Read(byte[] buf, int startOffset, int length)
        {
            if (startOffset + length > buf.Length)
            {
                throw new System.IO.IOException("length + offset exceeds buf length");
            }

            if (length > _payload.Length - _readPointer)
            {
                throw new System.IO.IOException("length exceeds data length");
            }

            Array.Copy(_payload, _readPointer, buf, startOffset, length);
            _readPointer += length;
            return length;
        }

        /// <summary>
        /// Reads until a zero byte, maxLen bytes or the end of the payload, whichever comes first;
        /// the zero is consumed but not returned. Each byte becomes one char, so no multi-byte
        /// decoding takes place.
        /// </summary>
        public String ReadString(int maxLen)
        {
            StringBuilder sb = new StringBuilder();

            int count = 0;
            Boolean endString = false;
            while (!endString)
            {
                if (count++ >= maxLen || _readPointer < 0 || _readPointer >= _payload.Length)
                {
                    break;
                }
                int c = _payload[_readPointer++];
                switch (c)
                {
                    case 0:
                        endString = true;
                        break;
                    default:
                        sb.Append((char)c);
                        break;
                }
            }
            return sb.ToString();
        }

        public String ReadFixedLengthString(int len)
        {
            StringBuilder sb = new StringBuilder();

            int count = 0;
            Boolean endString = false;

            int startpos = _readPointer;
            while (!endString)
            {
                if (count++ >= len || _readPointer < 0 || _readPointer >= _payload.Length)
                {
                    break;
                }
                int c = _payload[_readPointer++];
                switch (c)
                {
                    case 0:
                        endString = true;
                        break;
                    default:
                        sb.Append((char)c);
                        break;
                }
            }
            // Counts the bytes consumed, terminator included, and skips the rest so the field
            // always takes len bytes. With len 13, reading "A.BIN" plus its zero consumes 6 bytes
            // and skips 7.
            int stringlen = _readPointer - startpos;
            _readPointer += len - stringlen;
            return sb.ToString();
        }

    }
}
