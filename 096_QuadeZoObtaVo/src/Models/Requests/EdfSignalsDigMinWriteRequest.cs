/*
 * Builds a write packet of each channel's DigitalMinimum as decimal text right-padded to 8
 * characters, joined in channel order. For an R40 channel, "-8388608" already fills all 8
 * characters, so no padding is added.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsDigMinWriteRequest: RequestPacket {
        public EdfSignalsDigMinWriteRequest(UInt16 address, EdfHeader config) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.EDF_SIGNALS_DIGMIN, (Byte)config.Channels.Count) {
            String msgStr = String.Empty;

            foreach (Channel channel in config.Channels) {
                msgStr += channel.DigitalMinimum.ToString().PadRight(8);
            }

            rawBytes.AddRange(Encoding.ASCII.GetBytes(msgStr));
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Set up EDF Signal Digital Minimums";
        }
    }
}
