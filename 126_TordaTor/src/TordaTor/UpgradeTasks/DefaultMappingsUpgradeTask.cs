/*
 * Reads every mapping from the old database and passes them all to the new database's save,
 * without comparing them against the mappings it already holds.
 */
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;

namespace TordaTor.UpgradeTasks
{
    class DefaultMappingsUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            var oldItems = MappingsLocalSettingsProvider.GetMappingsFromExternal(OldDb);
            MappingsLocalSettingsProvider.SaveMappingsToExternal(NewDb, oldItems);
        }

        public override string Label => "Default Signal and Event Mappings";
    }
}
