/*
 * Copies signal templates that exist only in the old database into the new one, matching names
 * without regard to case. SettingsPropertiesManager works on one active database at a time, so
 * each Load is preceded by SetDatabases for the database it must read. The final Save goes to the
 * new database because that database was set last.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;

namespace TordaTor.UpgradeTasks
{
    /// <summary>
    /// Copies new defaults contained in the oldDb to the NewDb.  Existing
    /// default Templates are not overwritten by the contents of the database.
    /// </summary>
    internal class DefaultSignalTemplatesUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            SettingsPropertiesManager.SetDatabases(OldDb, null);
            var oldSignalTemplates = SettingsPropertiesManager.Load("SignalTemplate", string.Empty);

            SettingsPropertiesManager.SetDatabases(NewDb, null);
            var newSignalTemplates = SettingsPropertiesManager.Load("SignalTemplate", string.Empty);

            var oldSignalTemplateNames = oldSignalTemplates.GetNames();
            var newSignalTemplateNames = newSignalTemplates.GetNames();

            foreach (var template in oldSignalTemplateNames.Where(x => !newSignalTemplateNames.Any(y => string.Equals(x, y, StringComparison.OrdinalIgnoreCase))))
            {
                // Name is set before GetCache, which selects the old template whose values are
                // applied to the new set.
                oldSignalTemplates.Name = template;
                newSignalTemplates.ApplyCache(oldSignalTemplates.GetCache());
            }
            SettingsPropertiesManager.Save(newSignalTemplates);
        }

        public override string Label
        {
            get { return "Default Signal Templates"; }
        }
    }
}
