/*
 * Builds a write packet of channel labels in fixed 16-character slots, joined in channel order,
 * ASCII-encoded and closed by a carriage return.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsLabelWriteRequest: RequestPacket {
        public EdfSignalsLabelWriteRequest(UInt16 address, EdfHeader config) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.EDF_SIGNALS_LABEL, (Byte)config.Channels.Count) {
            String msgStr = String.Empty;

            foreach (Channel channel in config.Channels) {
                // Padding and then cutting makes every slot exactly 16 characters: "Fp1" gains 13
                // spaces, and a 20-character label loses its last 4.
                msgStr += channel.Label.PadRight(16).Substring(0, 16);
            }

            rawBytes.AddRange(Encoding.ASCII.GetBytes(msgStr));
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Set up EDF Signal Labels";
        }
    }
}
