/*
 * Holds three write packets for impedance checking: one sends a byte array as nibble characters,
 * one sends a single criteria value, and one switches impedance mode through the commands block.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class ImpedanceRequests {

        public class ImpCheckSetChannelLedsWriteRequest: RequestPacket {
            public ImpCheckSetChannelLedsWriteRequest(UInt16 address, Byte[] bytes) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.IMPEDANCE_CHECK_LEDS, (Byte)1) {
                int i;
                var hex = new char[bytes.Length * 2];
                for (i = 0; i < bytes.Length; i++) {
                    var b = bytes[i];
                    // Each nibble is added to 48 ('0'), so each byte becomes two characters. Byte
                    // 0x2C becomes '2' and '<', because nibbles above 9 map to ':' through '?'
                    // rather than to letters.
                    hex[i * 2] = (char)((b >> 4) + 48);
                    hex[i * 2 + 1] = (char)((b & 0xF) + 48);
                }
                foreach (var b in hex) {
                    rawBytes.Add((Byte)b);
                }
                rawBytes.Add((Byte)CharConst.CR);

                Description = "Set Impedance Check Channel LEDs";
            }
        }

        public class ImpCheckSetCriteriaLedsWriteRequest: RequestPacket {
            /// <summary>
            /// Only the low 8 bits of value are sent, as two nibble characters; the default of 5
            /// sends '0' then '5'.
            /// </summary>
            public ImpCheckSetCriteriaLedsWriteRequest(UInt16 address, int value = 5) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.IMPEDANCE_CHECK_LEDS, (Byte)0) {

                char b1 = (char)((((Byte)value) >> 4) + 48);
                char b2 = (char)(((Byte)value & 0xF) + 0x30);

                rawBytes.Add((Byte)b1);
                rawBytes.Add((Byte)b2);
                rawBytes.Add((Byte)CharConst.CR);

                Description = "Set Impedance Check Channel Criteria LEDs";
            }
        }

        public class ImpedanceModeCommand: RequestPacket {
            public ImpedanceModeCommand(UInt16 address, Boolean on) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.COMMANDS, (Byte)7) {
                // The single payload byte is 33 ('!') to turn the mode on and 32 (space) to turn
                // it off.
                rawBytes.Add((Byte)(on ? 33 : 32));
                rawBytes.Add((Byte)CharConst.CR);

                Description = "Start Impedence Test";
            }
        }

    }
}
