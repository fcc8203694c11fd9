/*
 * Information-level cloud notification that a user cleared scoring.
 */
using System;
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel.Cloud
{
    public class UserClearedScoringEventArgs : EventArgs, ICloudInformationEventArgs
    {
        public UserClearedScoringEventArgs()
        {
        }

        public string UserId { get; set; }
        public string UserName { get; set; }

        public CloudInformationType Type { get; } = CloudInformationType.Information;

        /// <summary>
        /// Text is formatted anew on each read from the current UserName, so a later change to
        /// UserName changes the message, and a null UserName leaves the slot empty.
        /// </summary>
        public string Text => string.Format(Strings.CloudUserClearedScoring, UserName);
    }
}
