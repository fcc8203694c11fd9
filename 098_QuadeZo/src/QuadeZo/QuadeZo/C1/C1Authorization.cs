using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace QuadeZo.QuadeZo.C1
{
    public class C1Authorization
    {
        /// <summary>
        /// Create an authentication token from the HTTP verb, the SHA-256 of the content,
        /// the content type, the date and the resource.
        /// </summary>
        public static string GenerateAuthorizationToken(string method, string body, string path, string contentType, string date, string password)
        {
            byte[] hashbytes = StringToSign(method, body, path, date, contentType, password);
            var hash = new ASCIIEncoding().GetString(hashbytes);
            return string.Format("{0} {1}", "WWW-Authenticate", hash);
        }
        
        /// <summary>
        /// Create an authentication token from the HTTP verb, the SHA-256 of the content,
        /// the content type, the date and the resource.
        /// </summary>
        public static string GenerateAuthorizationToken(string method, byte[] body, string path, string contentType, string date, string password)
        {
            var hashbytes = StringToSign(method, body, path, date, contentType, password);
            var hash = new ASCIIEncoding().GetString(hashbytes);
            return string.Format("{0} {1}", "WWW-Authenticate", hash);
        }

        public static string GetCurrentTimeStampString()
        {
            // The value of the Date header (RFC 1123, which names GMT): the UTC time, without a "Date:" prefix that the header can't take
            return DateTime.UtcNow.ToString("r", CultureInfo.CreateSpecificCulture("en-US"));
        }

        private static byte[] StringToSign(string method, string body, string path, string date, string contentType, string password)
        {
            var contentSha256 = GetContentSha256(body);
            return StringToSignCore(password, method, contentSha256, contentType, date, path);
        }

        private static byte[] StringToSign(string method, byte[] body, string path, string date, string contentType, string password)
        {
            var contentSha256 = GetContentSha256(body);
            return StringToSignCore(password, method, contentSha256, contentType, date, path);
        }

        public static string GetContentSha256(string body)
        {
            if (string.IsNullOrEmpty(body))
            {
                return string.Empty;
            }

            return GetContentSha256(Encoding.UTF8.GetBytes(body));
        }

        public static string GetContentSha256(byte[] body)
        {
            if (body == null || body.Length == 0)
            {
                return string.Empty;
            }

            var hashstring = new SHA256Managed();
            var ee = new ASCIIEncoding();
            var hash = Base64Encode(hashstring.ComputeHash(body));
            return ee.GetString(hash);
        }

        private static byte[] StringToSignCore(string password, string method, string contentSha256, string contentType, string date, string resource)
        {
            //  HTTPVerb + "\n" + Content-SHA256 + "\n" + Content-Type + "\n" + Date + "\n" + Resource
            string input = string.Format("{0}\n{1}\n{2}\n{3}\n{4}", method, contentSha256, contentType, date, resource);

            var myhmacsha256 = new HMACSHA256(Encoding.UTF8.GetBytes(password));
            var byteArray = Encoding.UTF8.GetBytes(input);

            return Base64Encode(myhmacsha256.ComputeHash(byteArray));
        }
        
        private static byte[] Base64Encode(byte[] input)
        {
            var base64 = new char[44];
            Convert.ToBase64CharArray(input, 0, input.Length, base64, 0);
            return base64.Select(c => (byte)c).ToArray();
        }
    }
}
