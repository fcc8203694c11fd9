/*
 * Builds a write packet carrying the configuration's header section in the Trackit layout. It is
 * encoded with Encoding.Default rather than ASCII and closed by a carriage return.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuadeZo.ObtaVo.Models.Requests {
    public class EdfHeaderWriteRequest: RequestPacket {
        public EdfHeaderWriteRequest(UInt16 address, EdfHeader config) : base(address, PacketTypeEnum.WRITE, PacketParamBlockEnum.EDF_HEADER, (Byte)config.Channels.Count) {
            rawBytes.AddRange(Encoding.Default.GetBytes(config.ToString(HeaderFormat.Trackit, HeaderSection.Header)));
            rawBytes.Add((Byte)CharConst.CR);

            Description = "Set up EDF Header";
        }
    }
}
