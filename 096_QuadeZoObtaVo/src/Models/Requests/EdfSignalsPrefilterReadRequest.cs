/*
 * Builds a read packet asking for noOfChannels prefilter strings; the count goes to the base
 * packet, and only a carriage return follows.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsPrefilterReadRequest: RequestPacket {
        public EdfSignalsPrefilterReadRequest(UInt16 address, Byte noOfChannels) : base(address, PacketTypeEnum.READ, PacketParamBlockEnum.EDF_SIGNALS_PREFILTER, noOfChannels) {
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Read EDF Signal Prefilters";
        }
    }
}
