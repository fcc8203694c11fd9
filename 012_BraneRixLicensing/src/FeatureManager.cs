using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.Licensing
{
    /// <summary>What the licence's features come to, as the licence dialog shows them.</summary>
    public class FeatureManager
    {
        private readonly bool _listResearchVariant;
        private readonly List<LicenseFeature> _features;

        /// <summary>
        /// One feature per licence option. listResearchVariant picks the research
        /// variant's feature set; LicenseOption names no research option, so both sets are the same.
        /// </summary>
        public FeatureManager(bool listResearchVariant)
        {
            _listResearchVariant = listResearchVariant;
            _features = Enum.GetValues(typeof(LicenseOption)).Cast<LicenseOption>()
                .Select(option => new LicenseFeature(option, option.ToString())).ToList();
        }

        /// <summary>Marks as activated each feature whose option the licence's options hold (by id).</summary>
        public void ActivateFeatures(Options options)
        {
            foreach (LicenseFeature feature in _features)
                feature.IsActivated = options != null && options.Any(o => o.Id == (int)feature.Option);
        }

        public List<LicenseFeature> ListFeatures()
        {
            return _features.ToList();
        }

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

    /// <summary>A licence feature as listed: its option, label, whether the licence activates it, and its expiry (none: null).</summary>
    public class LicenseFeature
    {
        public LicenseFeature(LicenseOption option, string label)
        {
            Option = option;
            Label = label;
        }

        public LicenseOption Option { get; }

        public string Label { get; }

        public bool IsActivated { get; internal set; }

        public DateTime? ExpirationDate { get; internal set; }
    }
}
