/*
 * Builds a read packet asking for noOfChannels digital minimums; the count goes to the base
 * packet, and only a carriage return follows.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsDigMinReadRequest: RequestPacket {
        public EdfSignalsDigMinReadRequest(UInt16 address, Byte noOfChannels) : base(address, PacketTypeEnum.READ, PacketParamBlockEnum.EDF_SIGNALS_DIGMIN, noOfChannels) {
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Read EDF Signal Digital Minimums";
        }
    }
}
