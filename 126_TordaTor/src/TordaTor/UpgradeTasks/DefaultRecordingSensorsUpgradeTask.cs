/*
 * Saves to the new database the old database's recording sensors whose names, ignoring case, are
 * not already there. A sensor that the new database already has keeps its own definition.
 */
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;
using System.Linq;

namespace TordaTor.UpgradeTasks
{
    class DefaultRecordingSensorsUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            var oldSensors = SensorsLocalSettingsProvider.GetSensorsFromExternal(OldDb);
            var newSensors = SensorsLocalSettingsProvider.GetSensorsFromExternal(NewDb);
            var mergeSensors = oldSensors.Where(x => !newSensors.Any(y => string.Equals(x.Name, y.Name, System.StringComparison.OrdinalIgnoreCase)));
            SensorsLocalSettingsProvider.SaveSensorsToExternal(NewDb, mergeSensors.ToList());
        }

        public override string Label => "Default Recording Sensors";
    }
}
