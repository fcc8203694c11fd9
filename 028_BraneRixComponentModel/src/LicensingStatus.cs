namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Enumero defining status of a license (mostly for the blueprint that can have a inactive license without problems)
    /// </summary>
    public enum LicensingStatus
    {
        /// <summary>
        /// For blueprints and other plugins that doesn't work without a license
        /// </summary>
        NoneRequired = 0,
        
        /// <summary>
        /// For allfiles that has a valid license
        /// </summary>
        HasValidLicense = 1,

        /// <summary>
        /// For files that has an invalid license
        /// </summary>
        LicenseIsInvalid = 2
    }
}
