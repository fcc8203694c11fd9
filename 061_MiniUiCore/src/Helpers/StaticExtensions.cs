using Lorvitor.ComponentModel;
using System.Text;

namespace MiniUi.Core.Helpers
{
    /// <summary>
    /// Reusable extension methods.
    /// </summary>
    public static class StaticExtensions
    {
        /// <summary>
        /// Reads a string from an <see cref="IDeviceStream"/>.
        /// </summary>
        /// <param name="deviceStream">The device stream to read.</param>
        /// <returns></returns>
        public static string GetStringFromStream(this IDeviceStream deviceStream)
        {
            // Length is taken up front; the buffer is sized for the whole stream and read in one
            // call.
            var buffer = new byte[deviceStream.Length];
            var bytesRead = deviceStream.Read(buffer, 0, buffer.Length);
            // Only the bytes actually read are decoded, so a short read gives shorter text rather
            // than trailing zero characters.
            return Encoding.UTF8.GetString(buffer, 0, bytesRead);
        }
    }
}
