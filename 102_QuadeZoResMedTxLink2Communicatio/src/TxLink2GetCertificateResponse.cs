/*
 * Maps the JSON-RPC reply that gives certificate URIs, and derives from the root certificate URI a
 * name and a query string that are never serialized.
 */
using System;
using Newtonsoft.Json;

namespace QuadeZo.ResMedTxLink2Communication {
    public class TxLink2GetCertificateResponse {
        [JsonProperty("jsonrpc")]
        public string JsonRPC { get; set; }
        [JsonProperty("id")]
        public Int32 ID { get; set; }
        [JsonProperty("result")]
        public TxLink2CertificateResult Result { get; set; }

        public class TxLink2CertificateResult {
            [JsonProperty("URI-Crl")]
            public string CertificateUri { get; set; }
            [JsonProperty("URI-RootCrt")]
            public string RootCertificateUri { get; set; }
            [JsonProperty("X-SearchHintRoot")]
            public string XSearchHintRoot { get; set; }
            [JsonIgnore]
            public string CertificateName => RootCertificateUri.Replace("http://", string.Empty).Replace("/rootCert.pfx", string.Empty);
            /// <summary>
            /// With the name above this gives name=1.
            /// </summary>
            [JsonIgnore]
            public string CertificateQueryString => CertificateName + "=1";
        }
    }
}
