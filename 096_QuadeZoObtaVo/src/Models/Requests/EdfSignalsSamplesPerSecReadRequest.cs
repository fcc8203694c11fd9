/*
 * Builds a read packet asking for noOfChannels sample-rate fields; the count goes to the base
 * packet, and only a carriage return follows.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsSamplesPerSecReadRequest: RequestPacket {
        public EdfSignalsSamplesPerSecReadRequest(UInt16 address, Byte noOfChannels) : base(address, PacketTypeEnum.READ, PacketParamBlockEnum.EDF_SIGNALS_SAMPLES_PER_SEC, noOfChannels) {
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Read EDF Signal samples per second";
        }
    }
}
