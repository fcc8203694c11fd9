/*
 * Pairs a port number with a stream type string, both fixed by the constructor through private
 * setters, and gives the pair a formatted text form.
 */
namespace Lorvitor.DeviceFrameworkCore
{
    public class BluetoothSettingsChannel
    {
        private int port;
        private string streamType;
        public BluetoothSettingsChannel(int port, string type)
        {
            this.SetPort(port);
            this.SetStreamType(type);
        }
        public int Port
        {
            get
            {
                return this.port;
            }
        }
        private void SetPort(int port)
        {
            this.port = port;
        }
        public string StreamType
        {
            get
            {
                return this.streamType;
            }
        }
        private void SetStreamType(string streamType)
        {
            this.streamType = streamType;
        }
        /// <summary>
        /// Passes Port as argument 0 and StreamType as argument 1 to a cached format string.
        /// </summary>
        public override string ToString()
        {
            return string.Format(StringCache.Get(-1449027163), this.Port, this.StreamType);
        }
    }
}
