using System;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;

namespace BraneRix.TrendViews
{
    /// <summary>
    /// Compares the full version number, so a newer major, minor or build release is reported.
    /// </summary>
    public class CheckForFirmwareUpdate
    {
       
        /// <summary>
        /// Checks if there are newer versions of firmware available for the device.
        /// If there is not then it returns null and if there is then it returns the VersionInfo object of the most recent version.
        /// </summary>
        /// <param name="application">The instance of the currently running application</param>
        /// <param name="currentFirmwareVersion">Version object for the current firmware version</param>
        /// <returns>The latest available firmware manifest file if there is one available and newer than the current version. null otherwise.</returns>
        public static VersionInfo CheckForUpdates(IApplication application, System.Version currentFirmwareVersion)
        {
            Exception caughtException = null;
            UpdateVersionManifest updates = null;

            //try to connect 2 times to the server
            //consider networks that can have various slow downs
            int tryConnectCount = 2;
            // An exception causes one retry. If both attempts throw, the exception is not rethrown
            // and the method returns null.
            while (tryConnectCount > 0)
            {
                try
                {

                    //get the manifest for the device (in this case T3)
                    updates = UpdateManifestRetreiver.GetUpdatesManifest("T3", ref caughtException);

                    // Ends the loop after any attempt that returns without throwing, even when the
                    // manifest is null.
                    tryConnectCount = 0;
                }
                catch (Exception u)
                {
                    caughtException = u;
                    --tryConnectCount;
                    if (tryConnectCount == 0)
                        updates = null;
                }
            }

            // Current 3.2 with 3.9, 3.2.1 or 4.0 available returns that manifest's VersionInfo.
            if (updates != null && updates.VersionInfo.Version > currentFirmwareVersion)
	        {
                return updates.VersionInfo;
	        }

            return null;
            
        }
    }
}
