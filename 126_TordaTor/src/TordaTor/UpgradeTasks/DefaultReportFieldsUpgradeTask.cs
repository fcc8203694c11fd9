/*
 * Carries old report fields into the new database only when a field has no alias (null or empty)
 * and no new field shares its name, ignoring case. A field with an alias is never carried over.
 */
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;
using System.Linq;

namespace TordaTor.UpgradeTasks
{
    class DefaultReportFieldsUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            var oldParameters = ParameterLocalSettingsProvider.GetParametersFromExternal(OldDb);
            var newParameters = ParameterLocalSettingsProvider.GetParametersFromExternal(NewDb);
            var toMerge = oldParameters.Where(x => string.IsNullOrEmpty(x.Alias) && !newParameters.Any(y => string.Equals(x.Name, y.Name, System.StringComparison.OrdinalIgnoreCase)));
            ParameterLocalSettingsProvider.SaveParametersToExternal(NewDb, toMerge);
        }


        public override string Label => "Default Report Fields";
    }
}
