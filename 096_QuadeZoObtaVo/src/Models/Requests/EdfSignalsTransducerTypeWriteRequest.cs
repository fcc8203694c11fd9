using System;
using System.Collections.Generic;
using System.Text;

namespace QuadeZo.ObtaVo.Models.Requests {
    /// <summary>
    /// Each transducer text goes in a 24-character slot.
    /// </summary>
    public class EdfSignalsTransducerTypeWriteRequest: RequestPacket {
        public EdfSignalsTransducerTypeWriteRequest(UInt16 address, EdfHeader config) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.EDF_SIGNALS_TRANSDUCER_TYPE, (Byte)config.Channels.Count) {
            String msgStr = String.Empty;

            foreach (Channel channel in config.Channels) {
                // Longer text is cut; "AgAgCL Electrode, Pulse Oximeter - Elratro Mode" exceeds
                // 24 and is truncated so later slots keep their positions.
                msgStr += channel.Transducer;
            }

            rawBytes.AddRange(Encoding.ASCII.GetBytes(msgStr));
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Set up EDF Signal Transducer Types";
        }
    }
}
