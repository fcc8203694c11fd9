/*
 * Builds a commands-block packet with parameter 4, whose one payload byte is 33 for on and 32 for
 * off, followed by a carriage return.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class SetRecordingCommand: RequestPacket {
        public SetRecordingCommand(UInt16 address, Boolean on) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.COMMANDS, (Byte)4) {
            rawBytes.Add((Byte)(on ? 33 : 32));
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Start Recording Command";
        }
    }
}
