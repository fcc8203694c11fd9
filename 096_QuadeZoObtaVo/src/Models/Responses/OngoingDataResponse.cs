/*
 * Ongoing data response: passes 4 and 5 to DataResponse with the timestamp, then reads the start
 * channel and channel count from the packet's raw bytes.
 */
using System;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public class OngoingDataResponse : DataResponse
    {
        private int _startChannel;
        private int _numberOfChannels;

        public OngoingDataResponse() : base()
        {
        }

        public OngoingDataResponse(ResponsePacket packet, DateTime timestamp) : base(packet, 4, 5, timestamp)
        {
            // Both values carry a 32 offset: RawBytes[2] of 33 gives start channel 1, and
            // RawBytes[3] of 40 gives 8 channels.
            SetStartChannel(RawBytes[2]-32);
            SetNumberOfChannels(RawBytes[3]-32);
            Description = nameof(OngoingDataResponse);
        }

        public int StartChannel => _startChannel;

        private void SetStartChannel(int value)
        {
            _startChannel = value;
        }

        public int NumberOfChannels => _numberOfChannels;

        private void SetNumberOfChannels(int value)
        {
            _numberOfChannels = value;
        }
    }
}
