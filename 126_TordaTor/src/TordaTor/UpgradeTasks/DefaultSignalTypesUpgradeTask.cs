using System;
using System.Linq;
using Lorvitor.ComponentModel;

namespace TordaTor.UpgradeTasks
{
    /// <summary>
    /// Copies new defaults contained in the oldDb to the NewDb.  Existing
    /// default Signal Types are not overwritten by the contents of the database.
    /// </summary>
    internal class DefaultSignalTypesUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            // The active database is switched before each Load; the Save at the end relies on
            // NewDb being the last one set.
            SettingsPropertiesManager.SetDatabases(OldDb, null);
            var oldSignalTypes = SettingsPropertiesManager.Load("SignalType", string.Empty);

            SettingsPropertiesManager.SetDatabases(NewDb, null);
            var newSignalTypes = SettingsPropertiesManager.Load("SignalType", string.Empty);

            var oldSignalTypeNames = oldSignalTypes.GetNames();
            var newSignalTypeNames = newSignalTypes.GetNames();

            // Only names absent from the new set are added, and each gets just a Name value; no
            // other old values are copied.
            foreach (var signalType in oldSignalTypeNames.Where(x => !newSignalTypeNames.Any(y => string.Equals(x, y, StringComparison.OrdinalIgnoreCase))))
            {
                newSignalTypes.Name = signalType;
                newSignalTypes.SetValue("Name", signalType);
            }
            SettingsPropertiesManager.Save(newSignalTypes);
        }

        public override string Label
        {
            get { return "Default Signal Types"; }
        }
    }
}
