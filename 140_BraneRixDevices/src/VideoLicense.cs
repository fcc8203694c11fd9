/*
 * Checks the video licence through the .NET LicenseManager, using the provider and options
 * declared on the class.
 */
using System.ComponentModel;
using BraneRix.ComponentModel;
using BraneRix.Licensing;

namespace BraneRix.Devices
{
    [ClassLicensing(
		@"C75F74D9-5B27-485E-A2F1-15E356F3A551",
		LicenseOption.RTPS,
		LicenseOption.SurveillanceVideo,
		LicenseOption.Unlimited
	)]
    [LicenseProvider(typeof(BasicLicenseProvider))]
	internal static class VideoLicense
    {
        public static void Validate()
        {
            LicenseManager.Validate(typeof(VideoLicense));
        }

        /// <summary>
        /// A LicenseException from Validate gives false; any other exception still propagates.
        /// </summary>
        public static bool IsValid
        {
            get
            {
                try
                {
                    Validate();
                    return true;
                }
                catch (LicenseException)
                {
                    return false;
                }
            }
        }
    }
}
