/*
 * Adds to the new database the old database's filter preferences whose names, ignoring case, it
 * lacks, and saves them through a provider bound to the new database. For example, an old "Notch
 * 50" beside a new "NOTCH 50" gives nothing to save.
 */
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;
using System.Linq;

namespace TordaTor.UpgradeTasks
{
    class DefaultFilterPreferencesUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            var oldFilterPrefs = FilterPreferencesLocalSettingsProvider.GetFilterPreferencesFromExternal(OldDb);
            var newFilterPrefs = FilterPreferencesLocalSettingsProvider.GetFilterPreferencesFromExternal(NewDb);
            var toMerge = oldFilterPrefs
                .Where(x => !newFilterPrefs.Any(y => string.Equals(x.Name, y.Name, System.StringComparison.OrdinalIgnoreCase))).ToList();
            var provider = new FilterPreferencesLocalSettingsProvider(NewDb, null);
            provider.SaveFilterPreferences(toMerge, null);
        }

        public override string Label => "Default Filter Preferences";
    }
}
