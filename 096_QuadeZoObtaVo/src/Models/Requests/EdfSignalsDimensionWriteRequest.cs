/*
 * Builds a write packet of per-channel unit text. Each channel's Dimension maps to a bracketed
 * unit padded to 8 characters, and the units are joined in channel order, ASCII-encoded and closed
 * by a carriage return.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfSignalsDimensionWriteRequest: RequestPacket {
        public EdfSignalsDimensionWriteRequest(UInt16 address, EdfHeader config) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.EDF_SIGNALS_DIMENSION, (Byte)config.Channels.Count) {
            String msgStr = String.Empty;

            foreach (Channel channel in config.Channels) {
                // For example, a microvolt channel followed by a percent channel gives "[uV]" plus
                // 4 spaces, then "[%]" plus 5 spaces.
                switch (channel.Dimension) {
                    case Dimension.MILLIVOLTS:
                        msgStr += "[mV]".PadRight(8);
                        break;

                    case Dimension.PERCENT:
                        msgStr += "[%]".PadRight(8);
                        break;

                    case Dimension.MICROVOLTS:
                        // Sent in ASCII, so the micro sign goes as 'u'.
                        msgStr += "[uV]".PadRight(8);
                        break;

                    // Any other Dimension aborts the constructor with an exception, so no partly
                    // filled packet is returned.
                    default:
                        throw new InvalidCastException("Invalid Dimension Format");
                }
            }

            rawBytes.AddRange(Encoding.ASCII.GetBytes(msgStr));
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Set up EDF Signal Dimensions";
        }
    }
}
