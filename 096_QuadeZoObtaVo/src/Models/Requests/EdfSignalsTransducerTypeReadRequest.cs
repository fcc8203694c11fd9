/*
 * Builds a read packet asking for noOfChannels transducer-type fields; the count goes to the base
 * packet, and only a carriage return follows.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsTransducerTypeReadRequest: RequestPacket {
        public EdfSignalsTransducerTypeReadRequest(UInt16 address, Byte noOfChannels) : base(address, PacketTypeEnum.READ, PacketParamBlockEnum.EDF_SIGNALS_TRANSDUCER_TYPE, noOfChannels) {
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Read EDF Signal Transducer Types";
        }
    }
}
