/*
 * Merges power band definitions, stored as XML in a Powerbands setting, from the old database into
 * the new one. The new bands keep their order, old bands whose name is not already present
 * (ignoring case) are appended, and the whole list is written back. For example, new [Delta,
 * Theta] and old [theta, Sigma] give [Delta, Theta, Sigma].
 */
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using System.Collections.Generic;
using System.Linq;

namespace TordaTor.UpgradeTasks
{
    class DefaultPowerbandsUpgradeTask : UpgradeTask
    {
        public override string Label => "Default Power Band Preferences";

        protected override void OnPerformUpgrade()
        {
            var oldProps = Lorvitor.ComponentModel.SettingsPropertiesManager.GetImportableItems(OldDb, "Settings", Constants.Settings.UserName);
            // The name is set before reading, to the same name the result is saved under below.
            oldProps.Name = "ApplicationSettings";
            var oldPowerbandsXml = oldProps.GetStringValue("Powerbands", string.Empty);
            var oldPowerbands = PowerbandDescription.FromXml(oldPowerbandsXml).ToList();

            var newProps = Lorvitor.ComponentModel.SettingsPropertiesManager.GetImportableItems(NewDb, "Settings", Constants.Settings.UserName);
            newProps.Name = "ApplicationSettings";
            var newPowerbandsXml = newProps.GetStringValue("Powerbands", string.Empty);
            var newBands = PowerbandDescription.FromXml(newPowerbandsXml).ToList();

            var mergePowerbands = oldPowerbands.Where(x => !newBands.Any(y => string.Equals(x.Name, y.Name, System.StringComparison.OrdinalIgnoreCase)));
            newBands.AddRange(mergePowerbands);
            var changedXml = PowerbandDescription.ToXml(newBands.ToArray());
            SettingsPropertiesManager.SaveDirect(
                NewDb,
                "Settings",
                "ApplicationSettings",
                "Powerbands",
                changedXml, false);
        }
    }
}
