/*
 * Builds a read packet for the EDF header block; its only payload is the terminating carriage
 * return.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfHeaderReadRequest: RequestPacket {
        public EdfHeaderReadRequest(UInt16 address) : base(address, PacketTypeEnum.READ, PacketParamBlockEnum.EDF_HEADER, 0) {
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Read EDF Header";
        }
    }
}
