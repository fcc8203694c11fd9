/*
 * Adds the signal groups found only in the old database to the new one. The shared
 * SettingsPropertiesManager is switched from OldDb to NewDb between the two loads and stays on
 * NewDb for the final save.
 */
using Lorvitor.ComponentModel;
using System.Linq;

namespace TordaTor.UpgradeTasks
{
    class DefaultSignalGroupsUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            SettingsPropertiesManager.SetDatabases(OldDb, null);
            var oldProps = SettingsPropertiesManager.Load("SignalGroup", string.Empty);
            SettingsPropertiesManager.SetDatabases(NewDb, null);
            var newProps = SettingsPropertiesManager.Load("SignalGroup", string.Empty);

            var newSignalGroupNames = newProps.GetNames();
            foreach (var signalGroupName in oldProps.GetNames().Where(x => !newSignalGroupNames.Any(y => string.Equals(x, y, System.StringComparison.OrdinalIgnoreCase))))
            {
                // Setting the name selects which group's values GetCache hands to the new
                // settings.
                oldProps.Name = signalGroupName;
                newProps.ApplyCache(oldProps.GetCache());
            }
            SettingsPropertiesManager.Save(newProps);
        }

        public override string Label => "Default Signal Groups";
    }
}
