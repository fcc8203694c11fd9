/*
 * Carries the address, port, poll interval and poll message for a UDP polling device; every value
 * is fixed by the constructor, since all setters are private.
 */
using System;

namespace Lorvitor.DeviceFrameworkFW.Models
{
    public class UDPSettings
    {
        /// <summary>
        /// Kept as a string; UDPDataPollingPump parses it when it is constructed.
        /// </summary>
        private string _ipAddress;
        private int _port;
        /// <summary>
        /// Target period between polls; the pump still waits at least 100 ms between polls however
        /// short this is.
        /// </summary>
        private TimeSpan _pollInterval;
        /// <summary>
        /// ASCII-encoded by the pump before each send.
        /// </summary>
        private string _pollMessage;

        public UDPSettings(String ipAddress, int port, TimeSpan pollInterval, string pollMessage)
        {
            IPAddress = ipAddress;
            Port = port;
            PollInterval = pollInterval;
            PollMessage = pollMessage;
        }

        public string IPAddress
        {
            get
            {
                return _ipAddress;
            }
            private set
            {
                _ipAddress = value;
            }
        }

        public int Port
        {
            get
            {
                return _port;
            }
            private set
            {
                _port = value;
            }
        }

        public TimeSpan PollInterval
        {
            get
            {
                return _pollInterval;
            }
            private set
            {
                _pollInterval = value;
            }
        }

        public string PollMessage
        {
            get
            {
                return _pollMessage;
            }
            private set
            {
                _pollMessage = value;
            }
        }
    }
}
