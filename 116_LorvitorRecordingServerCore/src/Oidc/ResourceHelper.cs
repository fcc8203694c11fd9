/*
 * Loads the page shown after authentication from an embedded resource and returns it as UTF-8
 * bytes.
 */
using System.IO;
using System.Reflection;

namespace Lorvitor.RecordingServerCore.Oidc
{
    internal static class ResourceHelper
    {
        /// <summary>
        /// Must match the manifest resource name in this assembly, which is the default namespace
        /// plus the folder path joined with dots.
        /// </summary>
        private const string AuthenticationCompleteEmbeddedResource = "Lorvitor.RecordingServerCore.Resources.authentication_complete.html";

        public static byte[] GetAuthenticationCompleteHtmlData()
        {
            var html = ReadFromEmbeddedResource(AuthenticationCompleteEmbeddedResource);
            return System.Text.Encoding.UTF8.GetBytes(html);
        }

        private static string ReadFromEmbeddedResource(string embeddedResource)
        {
            var assembly = Assembly.GetExecutingAssembly();
            string fileContent = string.Empty;

            using (Stream stream = assembly.GetManifestResourceStream(embeddedResource))
            {
                // A missing resource yields an empty string, so the caller gets an empty byte
                // array instead of an exception.
                if (stream == null)
                    return fileContent;

                using (var reader = new StreamReader(stream))
                    fileContent = reader.ReadToEnd();
            }

            return fileContent;
        }
    }
}
