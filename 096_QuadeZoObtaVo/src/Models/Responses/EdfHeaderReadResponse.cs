/*
 * Turns a 261-byte read response into an EdfHeader. Characters 4 through 259 of the packet's ASCII
 * text are parsed as the 256-character header, and a header size that isn't 256 plus 256 per
 * channel marks the packet invalid.
 */
using log4net.Core;
using QuadeZo.ObtaVo.Models;
using System;
using System.Text;

namespace QuadeZo.ObtaVo.Models.Responses {
    public class EdfHeaderReadResponse: ReadResponsePacket {
        public const int BYTE_COUNT = 261;
        private EdfHeader header;

        public EdfHeaderReadResponse(ReadResponsePacket packet) : base(packet) {
            if (packet.ByteCount == BYTE_COUNT) {
                String msgStr = Encoding.ASCII.GetString(packet.PacketBytes);
                msgStr = msgStr.Substring(4, 256); // Pull out header from packet
                try {
                    // Any exception from parsing is caught below, reported as InvalidPacketType
                    // and leaves Header null.
                    Header = new EdfHeader(msgStr, (ILogger)null);
                    // With 8 channels, the size must be 8 * 256 + 256 = 2304; a mismatch flags an
                    // error but still keeps the parsed Header.
                    if (Header.HeaderSize != Header.NumChannels * 256 + 256) {
                        PacketError = PacketErrorEnum.EDFInvalidHeaderSize;
                    }
                } catch {
                    PacketError = PacketErrorEnum.InvalidPacketType;
                }

            } else {
                PacketError = PacketErrorEnum.PacketByteCountMismatch;
            }

            Description = "EDF Header Read Response";
        }
        public EdfHeader Header {
            get { return header; }
            private set { header = value; }
        }
    }
}
