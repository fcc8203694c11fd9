/*
 * Data response for headbox packets: passes 2 and 3 to DataResponse along with the receive
 * timestamp.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public class HeadboxDataResponse : DataResponse
    {
        public HeadboxDataResponse() : base()
        {
        }

        public HeadboxDataResponse(ResponsePacket packet, DateTime timestamp) : base(packet, 2, 3, timestamp)
        {
            Description = nameof(HeadboxDataResponse);
        }
    }
}
