/*
 * Builds a read packet asking for noOfChannels digital maximums; the count goes to the base
 * packet, and only a carriage return follows.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsDigMaxReadRequest: RequestPacket {
        public EdfSignalsDigMaxReadRequest(UInt16 address, Byte noOfChannels) : base(address, PacketTypeEnum.READ, PacketParamBlockEnum.EDF_SIGNALS_DIGMAX, noOfChannels) {
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Read EDF Signal Digital Maximums";
        }
    }
}
