using System;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;

namespace BraneRix.PelmeRel
{
    internal class CheckForFirmwareUpdate
    {
        /// <summary>
        /// Returns the manifest's version info only when its version is higher than the current
        /// firmware's, whether by major, minor or build number; null otherwise.
        /// </summary>
        internal static VersionInfo CheckForUpdates(IApplication application, Version currentFirmwareVersion)
        {
            Exception exception = null;

            UpdateVersionManifest updates = null;
            // Up to two attempts; a throwing call is retried once, a returning call ends the loop
            // even if it yields null.
            int retries = 2;
            while (retries > 0)
            {
                try
                {
                    updates = UpdateManifestRetreiver.GetUpdatesManifest("T3", out exception);
                    retries = 0;
                }
                catch (Exception ex)
                {
                    exception = ex;
                    retries--;
                    if (retries == 0)
                    {
                        updates = null;
                    }
                }            
            }

            if (updates != null)
            {
                if (updates.VersionInfo.Version > currentFirmwareVersion)
                {
                    return updates.VersionInfo;
                }
            }

            return null;            
        }
    }
}
