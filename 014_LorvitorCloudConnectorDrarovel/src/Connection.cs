/*
 * Keeps one cookie jar that carries an authentication token to a server, and builds every HTTP
 * request so that it shares that jar. SetAuthentication stores the token as a cookie for a URL,
 * and GetAuthentication and IsAuthenticated read it back for a matching URL. MakeRestCall builds a
 * request, writes an optional JSON body and returns the response text; any failure is logged and
 * rethrown. CreateWebClient and CreateWebClientZip hand a WebClient a callback that builds
 * requests the same way, so those requests carry the token cookie as well.
 */
using System;
using System.IO;
using System.Net;
using log4net;
using Newtonsoft.Json.Linq;

namespace Lorvitor.CloudConnector.Drarovel
{
    public class Connection
    {
        /// <summary>
        /// Cookie name used both to store and to look up the token, so SetAuthentication and
        /// GetAuthentication must agree on it.
        /// </summary>
        private const string TokenKey = "AIM_TOKEN";
        private readonly CookieContainer _cookieJar;
        private static ILog _logger = LogManager.GetLogger(typeof(Connection));

        public Connection()
        {
            _cookieJar = new CookieContainer();
        }

        /// <summary>
        /// Set the authentication token 
        /// </summary>
        public void SetAuthentication(string loginUrl, string authenticationToken)
        {
            // Set the authentication cookie
            var authCookieCollection = new CookieCollection { new Cookie(TokenKey, authenticationToken) };
            // The cookie takes its domain and path from loginUrl, so GetAuthentication only finds
            // it when given a URL that matches them.
            _cookieJar.Add(new Uri(loginUrl), authCookieCollection);
        }

        /// <summary>
        /// Get the authentication cookie value
        /// </summary>
        public string GetAuthentication(string loginUrl)
        {
            var authCookieCollection = _cookieJar.GetCookies(new Uri(loginUrl));
            var authCookie = authCookieCollection[TokenKey];

            if (authCookie != null)
            {
                return authCookie.Value;
            }

            // An empty string, not null, means no token, and IsAuthenticated relies on that.
            return string.Empty;
        }

        public bool IsAuthenticated(string loginUrl)
        {
            // A token stored as an empty string also counts as not authenticated.
            return !string.IsNullOrEmpty(GetAuthentication(loginUrl));
        }

        public string MakeRestCall(string url, RequestType type, JObject args = null)
        {
            try
            {
                var request = CreateWebRequest(url, type);

                // POST the arguments
                if (args != null)
                {
                    // Only pass args with Post or Put, because HttpWebRequest throws when a body
                    // stream is requested for a GET.
                    using (var writer = new StreamWriter(request.GetRequestStream()))
                    {
                        // Writing the JObject writes its ToString() text, which is the JSON form
                        // of the arguments.
                        writer.Write(args);
                        writer.Flush();
                    }
                }

                // Get the response
                var webResponse = (HttpWebResponse)request.GetResponse();

                // Read the JSON
                using (var reader = new StreamReader(webResponse.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error calling web service.", ex);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }

        }


        internal WebClient CreateWebClientZip(RequestType type)
        {
            var webClient = new WebClient(uri => CreateWebZipRequest(uri, type));
            webClient.Headers[HttpRequestHeader.ContentType] = "application/zip";
            webClient.Headers[HttpRequestHeader.ContentLength] = "sdf";
            return webClient;
        }

        internal WebClient CreateWebClient(RequestType type)
        {
            return new WebClient(uri => CreateWebRequest(uri, type));
        }

        /// <summary>
        /// new Uri throws on a relative or malformed URL, and inside MakeRestCall that is logged
        /// and rethrown as well.
        /// </summary>
        private HttpWebRequest CreateWebRequest(string url, RequestType type)
        {
            return CreateWebRequest(new Uri(url), type);
        }


        /// <summary>
        /// Zip requests are always POST whatever type is passed, and their content type comes from
        /// the WebClient headers set in CreateWebClientZip.
        /// </summary>
        private HttpWebRequest CreateWebZipRequest(Uri uri, RequestType type)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(uri);
            webRequest.CookieContainer = _cookieJar;

            webRequest.Method = "POST";



            return webRequest;
        }

        private HttpWebRequest CreateWebRequest(Uri uri, RequestType type)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(uri);
            webRequest.ContentType = @"text/json";
            webRequest.CookieContainer = _cookieJar;

            // Any value that is neither Post nor Put, including an undefined cast value, ends up
            // as GET.
            switch (type)
            {
                case RequestType.Post:
                    webRequest.Method = "POST";
                    break;
                case RequestType.Put:
                    webRequest.Method = "PUT";
                    break;
                case RequestType.Get:
                default:
                    webRequest.Method = "GET";
                    break;
            }

            return webRequest;
        }
    }

    public enum RequestType
    {
        Get,
        Post,
        Put
    }

    public enum LoginToken
    {
        SelfToken,
        AccountToken
    }
}
