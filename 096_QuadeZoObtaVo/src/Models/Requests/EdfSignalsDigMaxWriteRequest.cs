/*
 * Builds a write packet of each channel's DigitalMaximum as decimal text right-padded to 8
 * characters, joined in channel order. For an R40 channel each slot reads "8388607" plus one
 * space.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsDigMaxWriteRequest: RequestPacket {
        public EdfSignalsDigMaxWriteRequest(UInt16 address, EdfHeader config) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.EDF_SIGNALS_DIGMAX, (Byte)config.Channels.Count) {
            String msgStr = String.Empty;

            foreach (Channel channel in config.Channels) {
                msgStr += channel.DigitalMaximum.ToString().PadRight(8);
            }

            rawBytes.AddRange(Encoding.ASCII.GetBytes(msgStr));
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Set up EDF Signal Digital Maximums";
        }
    }
}
