/*
 * Decodes the header shared by read responses: the param block and index are read from RawBytes at
 * offsets 2 and 3, each minus 32. Subclasses then compare ByteCount to Index times the field width
 * plus OVERHEAD and read the payload from PAYLOAD_INDEX.
 */
using QuadeZo.ObtaVo.Models;
using System;

namespace QuadeZo.ObtaVo.Models.Responses
{
    // <SOP> <’r’> <pb0> <pb1> <latency><prefix><index><string><CRC0> <CRC1> <EOP>
    public class ReadResponsePacket : ResponsePacket
    {
        private PacketParamBlockEnum _paramBlock = PacketParamBlockEnum.Unknown;
        private byte _index;

        protected const int PARAM_BLOCK_INDEX = 2;
        protected const int INDEX_INDEX = 3;
        protected const int PAYLOAD_INDEX = 4;
        protected const int OVERHEAD = 5;

        public ReadResponsePacket()
        {
        }

        public ReadResponsePacket(ResponsePacket packet):base(packet)
        {
            // A byte of 34 gives 2, EDF_SIGNALS_LABEL; a value naming no member sets Unknown and
            // InvalidParamBlock, but Index is still read.
            if (Enum.IsDefined(typeof(PacketParamBlockEnum), this.RawBytes[PARAM_BLOCK_INDEX] - 32))
            {
                this.SetParamBlock((PacketParamBlockEnum)(this.RawBytes[PARAM_BLOCK_INDEX] - 32));
            }
            else
            {
                this.SetParamBlock(PacketParamBlockEnum.Unknown);
                this.PacketError = PacketErrorEnum.InvalidParamBlock;
            }

            // The byte cast wraps: a raw 31 becomes 255.
            this.SetIndex((byte)(this.RawBytes[INDEX_INDEX] - 32));

        }

        public PacketParamBlockEnum ParamBlock => _paramBlock;

        private void SetParamBlock(PacketParamBlockEnum value)
        {
            _paramBlock = value;
        }

        public byte Index => _index;

        private void SetIndex(byte value)
        {
            _index = value;
        }

    }
}
