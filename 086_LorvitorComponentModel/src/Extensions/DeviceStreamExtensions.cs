/*
 * Reads a device stream's whole content as text (UTF-8 by default) and can split it into
 * CRLF-separated lines.
 */
using System;
using System.Text;

namespace Lorvitor.ComponentModel.Extensions
{
    public static class DeviceStreamExtensions
    {
        public static string ReadAllText(this IDeviceStream stream)
        {
            return stream.ReadAllText(Encoding.UTF8);
        }

        /// <summary>
        /// Reads all text from the stream.
        /// </summary>
        /// <param name="stream">Sream to read from.</param>
        /// <param name="encoder">Which encoding to use.</param>
        /// <returns>Text from the stream.</returns>
        public static string ReadAllText(this IDeviceStream stream, Encoding encoder)
        {
            if (encoder == null)
                throw new ArgumentException("encoder");

            if (stream == null)
                throw new ArgumentException("stream");

            // The buffer is sized from stream.Length. Read may return fewer bytes than asked, so
            // the loop runs until the buffer is full or Read returns 0, and only the bytes
            // actually read are decoded.
            var buffer = new byte[stream.Length];
            var chars = 0;
            int read;
            while (chars < buffer.Length && (read = stream.Read(buffer, chars, buffer.Length - chars)) > 0)
                chars += read;

            return encoder.GetString(buffer, 0, chars);
        }

        public static string[] ReadAllLines(this IDeviceStream stream, Encoding encoder)
        {
            var text = stream.ReadAllText(encoder);
            // Only "\r\n" splits lines, so a lone "\n" stays inside a line. Empty text gives an
            // empty array, not one empty line.
            return !string.IsNullOrEmpty(text) ? text.Split(new[] { "\r\n" }, StringSplitOptions.None) : new string[0];
        }
    }
}
