/*
 * Warning-level cloud notifications for failed settings reads and writes; because the constructor
 * is private, instances come only from the two static properties.
 */
using System;
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel.Cloud
{
    public class SettingsConnectionEventArgs : EventArgs, ICloudInformationEventArgs
    {
        public CloudInformationType Type => CloudInformationType.Warning;
        public string Text { get; }

        private SettingsConnectionEventArgs(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Each read of these properties builds a new instance, so two reads never return the same
        /// object.
        /// </summary>
        public static SettingsConnectionEventArgs FailedToGetSettingsEventArgs => new SettingsConnectionEventArgs(Strings.CloudSettingsFailedToGetSettings);
        public static SettingsConnectionEventArgs FailedToSaveSettingsEventArgs => new SettingsConnectionEventArgs(Strings.CloudSettingsFailedToSaveSettings);
    }
}
