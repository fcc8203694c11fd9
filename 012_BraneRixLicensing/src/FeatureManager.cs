using System;

namespace BraneRix.Licensing
{
    /// <summary>What the licence's features come to, as the licence dialog shows them.</summary>
    public static class FeatureManager
    {
        /// <summary>
        /// Whole days left of the licence's trial: 0 on its last day and once it has run out, -1
        /// when the licence is no trial (a standard licence).
        /// </summary>
        public static int TrialLicenseDaysRemaining(LicenseData license)
        {
            DateTime? trialExpiration = license.TrialExpiration;
            if (trialExpiration == null) return -1;
            return Math.Max(0, (trialExpiration.Value.Date - DateTime.Today).Days);
        }
    }
}
