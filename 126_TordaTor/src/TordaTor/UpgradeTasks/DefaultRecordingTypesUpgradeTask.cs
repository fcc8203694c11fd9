/*
 * Saves into the new database the old recording types whose names, ignoring case, the new database
 * lacks, so types already in the new database stay as they are. For example, an old "Sleep Study"
 * beside a new "SLEEP STUDY" is skipped.
 */
using System;
using System.Linq;

namespace TordaTor.UpgradeTasks
{
    class DefaultRecordingTypesUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            var oldTypes = Lorvitor.LocalSettingsProviders.RecordingTypeLocalSettingsProvider.GetRecordingTypesFromExternal(OldDb);
            var newTypes = Lorvitor.LocalSettingsProviders.RecordingTypeLocalSettingsProvider.GetRecordingTypesFromExternal(NewDb);
            var toMerge = oldTypes.Where(x => !newTypes.Any(y => string.Equals(x.Name, y.Name, System.StringComparison.OrdinalIgnoreCase))).ToList();
            Lorvitor.LocalSettingsProviders.RecordingTypeLocalSettingsProvider.SaveRecordingTypesToExternal(NewDb, toMerge);
        }

        public override string Label => "Default Recording Types";
    }
}
