/*
 * Builds a write packet of each channel's SamplesPerDataRecord as decimal text right-padded to 8
 * characters, joined in channel order. For example, 256 becomes "256" followed by five spaces.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsSamplesPerSecWriteRequest: RequestPacket {
        public EdfSignalsSamplesPerSecWriteRequest(UInt16 address, EdfHeader config) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.EDF_SIGNALS_SAMPLES_PER_SEC, (Byte)config.Channels.Count) {
            String msgStr = String.Empty;

            foreach (Channel channel in config.Channels) {
                msgStr += channel.SamplesPerDataRecord.ToString().PadRight(8);
            }

            rawBytes.AddRange(Encoding.ASCII.GetBytes(msgStr));
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Set up EDF Signal Samples per Second";
        }
    }
}
