/*
 * Builds JSON-RPC 2.0 request messages, which Newtonsoft.Json writes as jsonrpc, id and method.
 * The static factories return a new request on every call, each with a fixed id and method name.
 * The stream-configuration subclass adds a params member carrying the requested channel ids.
 */
using Newtonsoft.Json;

namespace QuadeZo.ResMedTxLink2Communication {
    public class TxLink2Request
    {
        [JsonProperty("jsonrpc")]
        public string JsonRPC { get; set; }

        [JsonProperty("id")]
        public int ID { get; set; }

        [JsonProperty("method")]
        public string Method { get; set; }
        

        public static TxLink2Request GetCertificateRequest()
        {
            return new TxLink2Request {JsonRPC = "2.0", ID = 42, Method = "get-device-cert"};
        }

        public static TxLink2Request GetFlowGeneratorInformationRequest()
        {
            return new TxLink2Request {JsonRPC = "2.0", ID = 42, Method = "get-flowgenerator-info"};
        }

        public static TxLink2Request GetRealTimeDataConfigurationRequest()
        {
            return new TxLink2Request {JsonRPC = "2.0", ID = 133, Method = "get-realtime-data-configuration"};
        }

        public static TxLink2Request GetSettingsProfileRequest()
        {
            return new TxLink2Request { JsonRPC = "2.0", ID = 42, Method = "get-settings-profile" };
        }
    }

    /// <summary>
    /// With channel ids "a" and "b" this serializes as params {"StreamConfiguration": {"dataIds":
    /// ["a","b"]}}. The StreamConfiguration property has no attribute, so its C# name is used as
    /// the JSON key.
    /// </summary>
    public class TxLink2SetStreamConfigurationRequest : TxLink2Request
    {
        public TxLink2SetStreamConfigurationRequest(string[] channelIDs)
        {
            JsonRPC = "2.0";
            ID = 133;
            Method = "set-stream-configuration";
            Parameters = new StreamParameters {StreamConfiguration = new StreamConfiguration {ChannelIDs = channelIDs}};
        }

        [JsonProperty("params")]
        public StreamParameters Parameters { get; set; }

        public class StreamConfiguration
        {
            [JsonProperty("dataIds")]
            public string[] ChannelIDs { get; set; }
        }

        public class StreamParameters
        {
            public StreamConfiguration StreamConfiguration { get; set; }
        }
    }
}
