using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;

namespace Lorvitor.RecordingServerGrpc
{
    public class ChannelFactory
    {
        #region Constants

        private const int MB = 1024 * 1024; // bytes

        #endregion
        
        #region Private Fields

        private static readonly Dictionary<string, Channel> ServerUrlsToChannels = new Dictionary<string, Channel>();
        #endregion

        #region Public Methods

        /// <summary>
        /// Looks for a cached channel for the given server URL and if it's not available create it and
        /// put it in the cache.
        /// </summary>
        /// <param name="serverUrl">the URL for the server to be connected</param>
        /// <returns>a channel to the given server</returns>
        public static Channel GetChannel(string serverUrl)
        {
            // Keys compare by exact, case-sensitive text, so URLs that differ only in case or
            // spelling get separate channels. A null URL throws ArgumentNullException.
            if (ServerUrlsToChannels.TryGetValue(serverUrl, out Channel channel)) { return channel; }

            // 20 * 1024 * 1024 = 20,971,520 bytes, the limit for both received and sent messages.
            const int twentyMb = 20 * MB;

            ChannelOption[] channelOptions = {
                new ChannelOption("grpc.max_receive_message_length", twentyMb),
                new ChannelOption("grpc.max_send_message_length", twentyMb)
            };
            ServerUrlsToChannels[serverUrl] = new Channel(serverUrl, ChannelCredentials.SecureSsl, channelOptions);

            return ServerUrlsToChannels[serverUrl];
        }

        public static async Task Close()
        {
            foreach (KeyValuePair<string,Channel> entry in ServerUrlsToChannels)
            {
                // Channels shut down one at a time, each awaited before the next.
                await entry.Value.ShutdownAsync();
            }
        }

        #endregion
    }
}
