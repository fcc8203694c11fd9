/*
 * Builds a read packet asking for noOfChannels physical minimums; the count goes to the base
 * packet, and only a carriage return follows.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsPhyMinReadRequest: RequestPacket {
        public EdfSignalsPhyMinReadRequest(UInt16 address, Byte noOfChannels) : base(address, PacketTypeEnum.READ, PacketParamBlockEnum.EDF_SIGNALS_PHYMIN, noOfChannels) {
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Read EDF Signal Physical Minimums";
        }
    }
}
