/*
 * Builds a write packet for the per-channel Reserved2 fields: each channel's text is right-padded
 * with spaces to 16 characters, and the pieces are joined in channel order, sent as ASCII and
 * closed by a carriage return.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EDFSignalsReserved2WriteRequest: RequestPacket {
        public EDFSignalsReserved2WriteRequest(UInt16 address, EdfHeader config) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.EDF_SIGNALS_RESERVED2, (Byte)config.Channels.Count) {
            String msgStr = String.Empty;

            foreach (Channel channel in config.Channels) {
                msgStr += channel.Reserved2.PadRight(16);
            }

            rawBytes.AddRange(Encoding.ASCII.GetBytes(msgStr));
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Set up EDF Signal Reserved2s";
        }
    }
}
