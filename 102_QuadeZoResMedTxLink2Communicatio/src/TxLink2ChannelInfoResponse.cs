/*
 * Maps a JSON-RPC reply for Newtonsoft.Json: besides the jsonrpc and id fields, the result carries
 * a RealTimeDataConfiguration object that is read into a dictionary.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuadeZo.ResMedTxLink2Communication {
    public class TxLink2ChannelInfoResponse {
        [JsonProperty("jsonrpc")]
        public string JsonRPC { get; set; }
        [JsonProperty("id")]
        public Int32 ID { get; set; }
        [JsonProperty("result")]
        public ChannelInfoResult Result { get; set; }

        public class ChannelInfo {
            [JsonProperty("max")]
            public double Max { get; set; }
            [JsonProperty("min")]
            public double Min { get; set; }
            [JsonProperty("unit")]
            public string Unit { get; set; }
        }

        /// <summary>
        /// Every property name in RealTimeDataConfiguration becomes a key, and its max, min and
        /// unit fill a ChannelInfo.
        /// </summary>
        public class ChannelInfoCollection : Dictionary<string, ChannelInfo> { }

        public class ChannelInfoResult {
            [JsonProperty("RealTimeDataConfiguration")]
            public ChannelInfoCollection ChannelInfoCollection { get; set; }
        }
    }
}
