namespace BraneRix.Licensing
{
    /// <summary>
    /// Written from its caller (LorvitorUpgrade, which enables OK only for a result above zero): the option an upgrade
    /// key code carries, read the way LicenseReader reads stored upgrades
    /// (UpgradeInfo.FromEncrypted with the upgrade key); 0 for a key that does not decode.
    /// </summary>
    public static class LicenseUtilities
    {
        public static int ExtractOption(string keyCode)
        {
            return UpgradeInfo.FromEncrypted(keyCode, PublicKeys.LicenseUpgrade.V2)?.OptionId ?? 0;
        }
    }
}
