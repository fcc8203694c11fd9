using System;
using System.ComponentModel;
using System.Security;
using BraneRix.ComponentModel;

namespace BraneRix.Licensing
{
    public class BasicLicenseProvider : LicenseProvider
    {
        #region Private Members
        private static IPluginInvoker userInfoRequest;

		#endregion

        #region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="BasicLicenseProvider"/> class.
		/// </summary>
        public BasicLicenseProvider()
        {
        }

        /// <summary>
        /// Write-only: it forwards the directory to LicenseReader and keeps no copy here.
        /// </summary>
        public static string Path
        {
            set { LicenseReader.SetLicenseDirectory(value); }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Instantiates and returns a license object based on the LicenseContext.
        /// </summary>
        /// <returns>Outside runtime, a plain plugin license. At runtime, the license for the given type, or null.</returns>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            // Outside runtime, such as at design time, every type gets a plain licence without
            // checking.
            if (context.UsageMode != LicenseUsageMode.Runtime)
                return new PluginLicense();
            
            // At runtime a null result means the type is not licensed; allowExceptions is not
            // consulted here.
            return GetLicense(type);
        }

        #endregion


        /// <summary>
        /// Validates whether a plugin is licensed
        /// </summary>
        /// <param name="plugin">The plugin.</param>
        /// <returns><c>true</c>, if licensed, <c>false</c> otherwise.</returns>
        public static bool ValidateLicenseFor(IPlugin plugin)
        {
            return LicenseReader.IsPluginLicensed(plugin);
        }

        /// <summary>
        /// The same check for a plugin of the newer API: the licence is checked on the plugin's type.
        /// </summary>
        public static bool ValidateLicenseFor(Lorvitor.ComponentModel.IPlugin plugin)
        {
            return LicenseReader.IsTypeLicensed(plugin.GetType());
        }

        #region Private Methods
        /// <summary>
		/// Returns a license object, based on the whether a given attribute is present.
		/// </summary>
        private static License GetLicense(Type type)
		{
            if (LicenseReader.IsTypeLicensed(type))
            {
                // The delegate is created lazily once and shared by every licence this provider
                // returns.
                if (userInfoRequest == null)
                    userInfoRequest = new IPluginInvoker(FullLicense_UserInfoRequest);
                return new PluginLicense(userInfoRequest);
            }
            return null;
		}

        /// <summary>
        /// Every property request answers null, so licences from this provider supply no property
        /// values.
        /// </summary>
        private static PluginProperty FullLicense_UserInfoRequest(string propertyName, string license)
        {
            return null;
        }
		#endregion
    }
}
