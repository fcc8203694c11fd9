/*
 * Holds login credentials that Newtonsoft.Json serializes under the keys username, password and
 * rememberMe.
 */
using Newtonsoft.Json;

namespace Lorvitor.CloudConnector.Drarovel.Model
{
    public class Login
    {
        [JsonProperty("username")]
        public string UserName { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("rememberMe")]
        public bool RememberMe { get; set; }
    }
}
