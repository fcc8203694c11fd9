/*
 * Maps a JSON-RPC reply about the flow generator for Newtonsoft.Json, with result or error filled,
 * and turns an error code into one of two shared message strings.
 */
using System;
using Newtonsoft.Json;
using CommonStrings = Lorvitor.CommonStrings;

namespace QuadeZo.ResMedTxLink2Communication {
    public class TxLink2FlowGeneratorInfoResponse {
        [JsonProperty("jsonrpc")]
        public string JsonRPC { get; set; }
        [JsonProperty("id")]
        public Int32 ID { get; set; }
        [JsonProperty("result")]
        public FlowGeneratorInfo Result { get; set; }
        [JsonProperty("error")]
        public FlowGeneratorInfoError Error { get; set; }

        public class FlowGeneratorInfo {
            /// <summary>
            /// These properties carry no JsonProperty, so Newtonsoft.Json matches them to JSON
            /// names by property name, ignoring case.
            /// </summary>
            public Int32 PlatformIdentifier { get; set; }
            public string ProductCode { get; set; }
            public string ProductName { get; set; }
            public string ProfileVariantIdentifier { get; set; }
            public string SerialNumber { get; set; }
            public Int32 VariantIdentifier { get; set; }
        }

        public class FlowGeneratorInfoError {
            private const Int32 FlowGenaratorNotFound = 22000;

            [JsonProperty("code")]
            public Int32 Code { get; set; }
            [JsonProperty("message")]
            public string Message { get; set; }

            /// <summary>
            /// Code 22000 yields the device-not-connected text; any other code, including 0 when no
            /// code was sent, yields the unknown-error text.
            /// </summary>
            public string GetTranslatedErrorMessage()
                => Code == FlowGenaratorNotFound
                    ? CommonStrings.Strings.PapDeviceNotConnected
                    : CommonStrings.Strings.UnknownTxLink2Error;
        }
    }
}
