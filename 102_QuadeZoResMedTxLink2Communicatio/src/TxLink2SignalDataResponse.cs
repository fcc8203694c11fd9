/*
 * Models a streamed signal-data notification as read by Newtonsoft.Json. It carries a method name
 * and params that give the sample interval, the stream's start time, the stream id and per-channel
 * sample arrays.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeZo.ResMedTxLink2Communication {
    public class TxLink2SignalDataResponse
    {
        [JsonProperty("jsonrpc")]
        public string JsonRPC { get; set; }

        [JsonProperty("method")]
        public string Method { get; set; }

        [JsonProperty("params")]
        public TxLink2SignalDataParameters Parameters { get; set; }

        public class TxLink2SignalDataParameters
        {
            [JsonProperty("intervalMs")]
            public int DataIntervalInMilliseconds { get; set; }

            [JsonProperty("startTime"), JsonConverter(typeof(StartTimeConverter))]
            public DateTime StartTime { get; set; }

            [JsonProperty("streamId")]
            public int StreamID { get; set; }

            [JsonProperty("data")]
            public SingleChannelData[] ChannelData { get; set; }
        }

        /// <summary>
        /// Maps each channel id to its samples; nullable entries let a JSON null sample stay in its
        /// place in the array.
        /// </summary>
        public class SingleChannelData : System.Collections.Generic.Dictionary<string, Double?[]>
        {
        }

        internal sealed class StartTimeConverter : IsoDateTimeConverter
        {
            public StartTimeConverter()
            {
                // The F specifiers make fractional seconds optional, up to seven digits, when a
                // start time is read.
                DateTimeFormat = "yyyy-MM-dd'T'HH:mm:ss.FFFFFFFKK";
            }
        }
    }
}
