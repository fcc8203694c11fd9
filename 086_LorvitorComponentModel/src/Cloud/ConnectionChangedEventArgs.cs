/*
 * Turns a cloud connection status change into a user notice: each instance holds one
 * ConnectionStatus, and Type and Text map it to a severity and a localized message.
 */
using System;
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel.Cloud
{
    public class ConnectionChangedEventArgs : EventArgs, ICloudInformationEventArgs
    {
        public ConnectionStatus Status { get; }

        public CloudInformationType Type
        {
            get
            {
                // Lost and RetryingFailed map to Warning and Resumed maps to Success; every other
                // status, including unlisted ones, falls to Information.
                switch (Status)
                {
                    case ConnectionStatus.RetryingFailed:
                    case ConnectionStatus.Lost:
                        return CloudInformationType.Warning;
                    case ConnectionStatus.Resumed:
                        return CloudInformationType.Success;
                    case ConnectionStatus.Saving:
                    case ConnectionStatus.Retrying:
                    case ConnectionStatus.Saved:
                    case ConnectionStatus.None:
                    default:
                        return CloudInformationType.Information;
                }
            }
        }

        public string Text
        {
            get
            {
                // Statuses with no message of their own return this empty string, so Saving yields
                // an Information notice with empty Text.
                var text = string.Empty;

                switch (Status)
                {
                    case ConnectionStatus.RetryingFailed:
                        text = Strings.ConnectionErrorSaving;
                        break;
                    case ConnectionStatus.Lost:
                        text = Strings.ConnectionLost;
                        break;
                    case ConnectionStatus.Resumed:
                        text = Strings.ConnectionRestored;
                        break;
                    case ConnectionStatus.None:
                    case ConnectionStatus.Saving:
                    case ConnectionStatus.Retrying:
                    case ConnectionStatus.Saved:
                    default:
                        break;
                }

                return text;
            }
        }

        /// <summary>
        /// Private, so instances come only from the static properties below.
        /// </summary>
        private ConnectionChangedEventArgs(ConnectionStatus status)
        {
            Status = status;
        }

        /// <summary>
        /// Each read of these properties creates a new object, so two reads are never the same
        /// reference.
        /// </summary>
        public static ConnectionChangedEventArgs Saving => new ConnectionChangedEventArgs(ConnectionStatus.Saving);

        public static ConnectionChangedEventArgs Retrying => new ConnectionChangedEventArgs(ConnectionStatus.Retrying);

        public static ConnectionChangedEventArgs RetryingFailed => new ConnectionChangedEventArgs(ConnectionStatus.RetryingFailed);

        public static ConnectionChangedEventArgs Saved => new ConnectionChangedEventArgs(ConnectionStatus.Saved);

        public static ConnectionChangedEventArgs Lost => new ConnectionChangedEventArgs(ConnectionStatus.Lost);

        public static ConnectionChangedEventArgs Resumed => new ConnectionChangedEventArgs(ConnectionStatus.Resumed);
    }
}
