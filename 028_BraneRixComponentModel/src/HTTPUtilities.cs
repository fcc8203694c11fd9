/*
 * Fetches a URL's body as a string through WebRequest, either anonymously or with HTTP Basic
 * credentials, or starts a Basic-authenticated request asynchronously. Both synchronous calls
 * block until the whole body is read and decode it as UTF-8; error statuses surface as the
 * WebException thrown by GetResponse.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text;

namespace BraneRix.ComponentModel
{
    public static class HTTPUtilities
    {
        /// <summary>
        /// The attribute makes the debugger treat this method as non-user code, so Just My Code
        /// stepping passes over it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public static string HTTPRequest(string url)
        {
            // The response and reader are disposed once read; the body is read as UTF-8 whatever
            // the server declares.
            WebRequest webRequest = WebRequest.Create(url);

            using (WebResponse response = webRequest.GetResponse())
            {
            Stream stream = response.GetResponseStream();
            // A missing response stream yields an empty string rather than an exception.
            if (stream == null)
                return string.Empty;
            using (StreamReader streamReader = new StreamReader(stream, Encoding.UTF8))
            {

            return streamReader.ReadToEnd();
            }
            }
        }

        public static string HTTPRequestBasic(string url, string username, string password)
        {
            WebRequest webRequest = WebRequest.Create(url);
            AddBasicAuthentication(webRequest, url, username, password);
            using (WebResponse response = webRequest.GetResponse())
            {
            Stream stream = response.GetResponseStream();
            using (StreamReader streamReader = new StreamReader(stream, Encoding.UTF8))
            {
            return streamReader.ReadToEnd();
            }
            }
        }

        private static void AddBasicAuthentication(WebRequest webRequest, string url, string username, string password)
        {
            string authorizationString = username + ":" + password;
            CredentialCache cache = new CredentialCache();
            cache.Add(new Uri(url), "Basic",
                new NetworkCredential(username, password));

            webRequest.Credentials = cache;
            // The header goes out with the first request, so the server need not challenge first;
            // the credential cache above answers a Basic challenge for this same URI. ASCII
            // encoding turns any non-ASCII character in the name or password into '?'.
            webRequest.Headers.Add("Authorization",
                "Basic " + Convert.ToBase64String(
                    new System.Text.ASCIIEncoding()
                        .GetBytes(authorizationString)));

        }

        public static void HTTPRequestBasicAsync(string url, string username, string password, AsyncCallback callback)
        {
            WebRequest webRequest = WebRequest.Create(url);
            AddBasicAuthentication(webRequest, url, username, password);
            // The request is passed as the async state, so the callback can read it from
            // IAsyncResult.AsyncState and call EndGetResponse on it.
            webRequest.BeginGetResponse(callback, webRequest);
        }

    }
}
