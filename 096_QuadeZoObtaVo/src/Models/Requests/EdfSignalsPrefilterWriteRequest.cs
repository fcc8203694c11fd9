/*
 * Builds a write packet of each channel's Prefilter right-padded to 24 characters, joined in
 * channel order. The R40 prefilter text is exactly 24 characters, so it gets no padding.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsPrefilterWriteRequest: RequestPacket {
        public EdfSignalsPrefilterWriteRequest(UInt16 address, EdfHeader config) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.EDF_SIGNALS_PREFILTER, (Byte)config.Channels.Count) {
            String msgStr = String.Empty;

            foreach (Channel channel in config.Channels) {
                msgStr += channel.Prefilter.PadRight(24);
            }

            rawBytes.AddRange(Encoding.ASCII.GetBytes(msgStr));
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Set up EDF Signal Prefilters";
        }
    }
}
