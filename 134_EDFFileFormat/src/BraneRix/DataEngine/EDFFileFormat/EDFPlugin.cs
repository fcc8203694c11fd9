/*
 * Registers the EDF file format with the host: it gives an identifier, display name, version 2.0.0
 * and file type, and creates a new EDFScanner on each request. Its licensing status depends only
 * on the IsEnabled flag.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.EDFFileFormat
{
    public sealed class EDFPlugin : FileFormatPlugin
    {
        public override string ID => BraneRixConstants.Lbl06013_EDFFile;

        public override string Name => BraneRixConstants.Lbl06014_EuropeanDataFormat;

        public override Version Version => new Version(2, 0, 0);

        public override IScanner CreateScanner()
        {
            return new EDFScanner();
        }

        public override LicensingStatus Licensing
        {
            get
            {
                // handle license check and status
                if (BraneRixConstants.IsEnabled == false)
                {
                    return LicensingStatus.LicenseIsInvalid;
                }
                else
                {
                    return LicensingStatus.HasValidLicense;
                }
            }
        }

        public override string FileType => BraneRixConstants.Lbl06006_EDF;
    }
}
