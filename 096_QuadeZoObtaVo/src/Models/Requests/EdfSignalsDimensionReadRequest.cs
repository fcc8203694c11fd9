/*
 * Builds a read packet asking for noOfChannels signal units; the count goes to the base packet,
 * and only a carriage return follows.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsDimensionReadRequest: RequestPacket {
        public EdfSignalsDimensionReadRequest(UInt16 address, Byte noOfChannels) : base(address, PacketTypeEnum.READ, PacketParamBlockEnum.EDF_SIGNALS_DIMENSION, noOfChannels) {
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Read EDF Signal Dimensions";
        }
    }
}
