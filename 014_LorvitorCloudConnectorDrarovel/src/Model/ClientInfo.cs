/*
 * Holds a server URL, an authentication token and a local folder, which JsonProperty maps to the
 * JSON names "url", "token" and "localFolder".
 */
using Newtonsoft.Json;

namespace Lorvitor.CloudConnector.Drarovel.Model
{
    public class ClientInfo
    {
        [JsonProperty("url")]
        public string ServerUrl
        {
            get;
            set;
        }

        [JsonProperty("token")]
        public string AuthenticationToken
        {
            get;
            set;
        }

        [JsonProperty("localFolder")]
        public string LocalDir
        {
            get;
            set;
        }
    }
}
