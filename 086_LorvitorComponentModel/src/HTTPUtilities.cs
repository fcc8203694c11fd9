/*
 * Fetches the response body at a URL as UTF-8 text, with a timeout in milliseconds. It returns an
 * empty string when the response has no stream, and failures from GetResponse, such as a timeout,
 * are not caught.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Lorvitor.ComponentModel
{
    public static class HTTPUtilities
    {
        [System.Diagnostics.DebuggerNonUserCode]
        public static string HTTPRequest(string url, int timeoutMs)
        {
            WebRequest wr = WebRequest.Create(url);
            wr.Timeout = timeoutMs;
            using (WebResponse response = wr.GetResponse())
            {
            Stream rs = response.GetResponseStream();
            if (rs == null)
            {
                return String.Empty;
            }

            using (StreamReader sr = new StreamReader(rs, Encoding.UTF8))
            {
            string str = sr.ReadToEnd();

            return str;
            }
            }
        }
    }
}
