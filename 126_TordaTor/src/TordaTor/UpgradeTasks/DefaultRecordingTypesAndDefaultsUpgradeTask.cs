/*
 * SettingsPropertiesManager is pointed at one database globally. Load must therefore run while it
 * targets OldDb, and Save after it is switched to NewDb, where it stays afterwards.
 */
using Lorvitor.ComponentModel;

namespace TordaTor.UpgradeTasks
{
    class DefaultRecordingTypesAndDefaultsUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            SettingsPropertiesManager.SetDatabases(OldDb, null);
            var oldItems = StudyTypeAndDefaults.Load();
            SettingsPropertiesManager.SetDatabases(NewDb, null);
            StudyTypeAndDefaults.Save(oldItems);
        }

        public override string Label => "Default Recording Types and Defaults";
    }
}
