/*
 * Copies device profiles from the old database into the new one when no profile of the same name
 * exists there and the name is not in a list of excluded profile names; both comparisons ignore
 * case. Profiles already in the new database are left untouched.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;

namespace TordaTor.UpgradeTasks
{
    /// <summary>
    /// Copies old new device profile defaults from the oldDb to the NewDb.  Existing profile defaults are not overwritten
    /// by the contents of the oldDb.
    /// </summary>
    internal class DefaultDeviceProfilesUpgradeTask : UpgradeTask
    {
        private static IEnumerable<string> ObsoleteProfiles
        {
            get
            {
                // A new list is built on each access. Because matching ignores case, each listed
                // spelling also covers its other casings.
                return new List<string>
                {
                    "Standard T3", "Standard Lorvitor-T3", "T3 estándar", "Polygraphie", "T3 standard", "標準T3", "标准 T3",
                    "Standard T3 with Thermocouple", "Standard Lorvitor-T3 mit Thermosensor", "T3 estándar con termopar",
                    "Polygraphie avec thermistance", "T3 standard con termocoppia", "熱電対による標準T3", "Standard T3 med termokoppling",
                    "带热电偶的标准 T3"
                };   
            }
        }

        protected override void OnPerformUpgrade()
        {
            var oldDbProfiles = DeviceProfileLocalSettingsProvider.GetDeviceProfilesFromExternal(OldDb);
            var newDbProfiles = DeviceProfileLocalSettingsProvider.GetDeviceProfilesFromExternal(NewDb);

            // For example, an old profile named "standard t3" is dropped by the exclusion list
            // even when the new database has no profile with that name.
            var defaultsToUpdate =
                oldDbProfiles.Where(
                    x =>
                    !newDbProfiles.Any(y => string.Equals(x.Name, y.Name, System.StringComparison.OrdinalIgnoreCase)) &&
                    !ObsoleteProfiles.Any(n => string.Equals(x.Name, n, System.StringComparison.OrdinalIgnoreCase))).ToList();

            DeviceProfileLocalSettingsProvider.SaveDeviceProfilesToExternal(NewDb, defaultsToUpdate);
        }

        public override string Label
        {
            get { return "Default Device Profile"; }
        }
    }
}
