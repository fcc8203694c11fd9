/*
 * Information-level cloud notification that a user joined scoring, carrying the user's id, name
 * and a timestamp.
 */
using System;
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel.Cloud
{
    public class UserJoinedEventArgs : EventArgs, ICloudInformationEventArgs
    {
        public UserJoinedEventArgs()
        {
        }

        public string UserId { get; set; }
        public string UserName { get; set; }
        public DateTime TimeStamp { get; set; }

        public CloudInformationType Type { get; } = CloudInformationType.Information;

        /// <summary>
        /// Formatted on every read from the current UserName; a null name leaves that part of the
        /// message empty.
        /// </summary>
        public string Text => string.Format(Strings.CloudUserJoinedScoring, UserName);
    }
}
