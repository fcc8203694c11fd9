/*
 * Builds a write packet of each channel's PhysicalMaximum as decimal text right-padded to 8
 * characters, joined in channel order. An R40 EEG channel gives "375000" plus two spaces.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsPhyMaxWriteRequest: RequestPacket {
        public EdfSignalsPhyMaxWriteRequest(UInt16 address, EdfHeader config) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.EDF_SIGNALS_PHYMAX, (Byte)config.Channels.Count) {
            String msgStr = String.Empty;

            foreach (Channel channel in config.Channels) {
                msgStr += channel.PhysicalMaximum.ToString().PadRight(8);
            }

            rawBytes.AddRange(Encoding.ASCII.GetBytes(msgStr));
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Set up EDF Signal Physical Maximums";
        }
    }
}
