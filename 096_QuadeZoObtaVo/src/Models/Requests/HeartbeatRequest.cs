/*
 * Builds a heartbeat packet from the base header with the bytes at indexes 4 and 5 removed, then
 * adds a carriage return. Index 5 is removed first so that index 4 still names the same byte.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class HeartbeatRequest: RequestPacket {
        public HeartbeatRequest(UInt16 address) : base(address, PacketTypeEnum.HEARTBEAT, PacketParamBlockEnum.Null, (Byte)0) {
            rawBytes.RemoveAt(5);
            rawBytes.RemoveAt(4);
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Send Heartbeat";
        }
    }
}
