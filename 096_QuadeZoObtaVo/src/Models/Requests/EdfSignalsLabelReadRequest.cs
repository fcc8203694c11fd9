/*
 * Builds a read packet asking for noOfChannels labels; the count goes to the base packet, and only
 * a carriage return follows.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsLabelReadRequest: RequestPacket {
        public EdfSignalsLabelReadRequest(UInt16 address, Byte noOfChannels) : base(address, PacketTypeEnum.READ, PacketParamBlockEnum.EDF_SIGNALS_LABEL, noOfChannels) {
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Read EDF Signal Labels";
        }
    }
}
