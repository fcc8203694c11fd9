using System;

// Written from its caller (EDFScanResult.OnLoadSignals): asks the licence in force (LicenseReader) whether it holds
// a product. With no verified licence it answers false, so the check stays in force.
namespace BraneRix.Licensing
{
    public enum LicenseProducts
    {
        Recodaq
    }

    public sealed class LicenseManagerProxy
    {
        public static LicenseManagerProxy Instance { get; } = new LicenseManagerProxy();

        private LicenseManagerProxy() { }

        /// <summary>True when a verified, unexpired licence holds a key named after the product.</summary>
        public bool CheckLicense(LicenseProducts product)
        {
            try
            {
                var license = LicenseReader.LoadLicense();
                return license != null && license.ValidateExpirationDate() && !string.IsNullOrEmpty(license.ReadKeyValue(product.ToString()));
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
