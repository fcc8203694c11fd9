/*
 * Holds the offered version info only when the license from LicenseReader.ReadUnverified accepts
 * that version; otherwise VersionInfo stays null.
 */
using System;
using log4net;
using Lorvitor.ComponentModel;
using BraneRix.Licensing;
using Lorvitor.SystemUtilities;

namespace BraneRix.UI.Core
{
    public class UpdateVersionManifest
    {
        private VersionInfo _versionInfo;

        public VersionInfo VersionInfo { get { return _versionInfo; } }

        public UpdateVersionManifest(VersionInfo versionInfo)
        {
            if (LicenseReader.ReadUnverified().ValidateVersion(versionInfo.Version))
                _versionInfo = versionInfo;
        }
    }
    
}
