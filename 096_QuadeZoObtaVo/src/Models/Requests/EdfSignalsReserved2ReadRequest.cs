/*
 * Builds a read packet asking for noOfChannels Reserved2 fields; the count goes to the base
 * packet, and only a carriage return follows.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsReserved2ReadRequest: RequestPacket {
        public EdfSignalsReserved2ReadRequest(UInt16 address, Byte noOfChannels) : base(address, PacketTypeEnum.READ, PacketParamBlockEnum.EDF_SIGNALS_RESERVED2, noOfChannels) {
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Read EDF Signal Reserved2s";
        }
    }
}
