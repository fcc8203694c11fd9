/*
 * Merges user signal types and signal groups from the old database into the settings of the new
 * one. Entries come from two old sources: the SignalType and SignalGroup settings, and the typed
 * records read with All. Groups whose names already exist in the new settings, compared ignoring
 * case, keep their new version. Each merged set is saved with one Save call.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.SignalTyping;
using System;
using System.Linq;
using Lorvitor.ComponentModel.Extensions;
using SignalType = Lorvitor.ComponentModel.SignalType;

namespace TordaTor.UpgradeTasks
{
    using SignalGroup = BraneRix.DataEngine.SignalTyping.SignalGroup;
    class UserSignalGroupsUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            SignalType[] oldSignalTypes = OldDb.All<SignalType>().ConvertTo<SignalType>();
            // The settings manager is pointed at one database at a time, so the old pair of
            // settings must be loaded before it is switched to NewDb.
            SettingsPropertiesManager.SetDatabases(OldDb, null);

            SettingsProperties oldSignalTypeSettingsProperties = SettingsPropertiesManager.Load("SignalType", string.Empty);
            SettingsProperties oldSignalGroupSettingsProperties = SettingsPropertiesManager.Load("SignalGroup", string.Empty);

            SettingsPropertiesManager.SetDatabases(NewDb, null);

            SettingsProperties newSignalTypeSettingsProperties = SettingsPropertiesManager.Load("SignalType", string.Empty);
            SettingsProperties newSignalGroupSettingsProperties = SettingsPropertiesManager.Load("SignalGroup", string.Empty);

            // convert old signal types to new settings properties and save; combine with new master
            foreach (string name in oldSignalTypeSettingsProperties.GetNames())
            {
                newSignalTypeSettingsProperties.Name = name;
                newSignalTypeSettingsProperties.SetValue("Name", name);
            }

            foreach (SignalType signalType in oldSignalTypes)
            {
                // Old typed records contribute their ToString() text as the name, after the names
                // taken from the old settings.
                newSignalTypeSettingsProperties.Name = signalType.ToString();
                newSignalTypeSettingsProperties.SetValue("Name", signalType.ToString());
            }

            SettingsPropertiesManager.Save(newSignalTypeSettingsProperties);

            // convert old groups; combine with new master
            SignalGroup[] oldSignalGroups = OldDb.All<SignalGroup>().ConvertTo<SignalGroup>();
            // This snapshot is taken before any merging, so both group loops check only names the
            // new settings already had. For example, old "Motion" is skipped when new has
            // "MOTION".
            string[] newSignalGroupNames = newSignalGroupSettingsProperties.GetNames();

            foreach (string name in oldSignalGroupSettingsProperties.GetNames().Where(x => !newSignalGroupNames.Any(y => string.Equals(x, y, StringComparison.OrdinalIgnoreCase))))
            {
                // Name is set on the old settings before its cache is read, and that cache is
                // applied to the new settings.
                oldSignalGroupSettingsProperties.Name = name;
                newSignalGroupSettingsProperties.ApplyCache(oldSignalGroupSettingsProperties.GetCache());
            }

            foreach (SignalGroup group in oldSignalGroups)
            {
                if (!newSignalGroupNames.Any(x => string.Equals(group.Name, x, StringComparison.OrdinalIgnoreCase)))
                {
                    newSignalGroupSettingsProperties.Name = group.Name;
                    newSignalGroupSettingsProperties.SetValue("Name", group.Name);
                    newSignalGroupSettingsProperties.SetValue("Label", group.Label);
                    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                    foreach (SignalType signalType in group)
                    {
                        stringBuilder.Append(signalType.ToString());
                        stringBuilder.Append(";");
                    }
                    // Types are joined with ';' and the trailing one is trimmed, so types A and B
                    // give "A;B" and a group with no types gives an empty string.
                    newSignalGroupSettingsProperties.SetValue("Types", stringBuilder.ToString().TrimEnd(';'));
                }
            }

            SettingsPropertiesManager.Save(newSignalGroupSettingsProperties);
        }

        public override string Label => "User Signal Groups and Types";
    }
}
