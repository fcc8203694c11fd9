/*
 * Brings user event types, classes and groups from the old settings database into the new one.
 * Legacy event data is loaded from the old database first, then each kind is imported in turn.
 * Each import calls SetDatabases to switch SettingsPropertiesManager's active database before
 * every Load, so the old and new sets are read from the right places and the final Save writes to
 * the new one. Entries are added only when their name is missing from the new set, compared
 * without regard to case.
 */
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagement.EventTypes.Legacy;
using Lorvitor.Upgrader.Helpers;

namespace TordaTor.UpgradeTasks
{   
    /// <summary>
    /// Copies all user defined &lt;Event Types, Event Classes, and Event Groups&gt;
    /// from an old settings file to the Settings file being prepared for the
    /// next version of Dalbevik.  Existing Event Types, Groups, and classes
    /// are not overwritten by the contents of the oldDb.
    /// </summary>
    internal class UserEventShortcutsUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            LegacyEventLoader.LoadAllLegacyData(OldDb);

            ImportEventTypes();
            ImportEventClasses();
            ImportEventGroups();
        }

        private void ImportEventGroups()
        {
            // The old database is made active first, so this Load reads the old groups.
            SettingsPropertiesManager.SetDatabases(OldDb, null);
            var oldEventGroups = SettingsPropertiesManager.Load("EventGroup", string.Empty);

            SettingsPropertiesManager.SetDatabases(NewDb, null);
            var newEventGroups = SettingsPropertiesManager.Load("EventGroup", string.Empty);

            var oldEventGroupNames = oldEventGroups.GetNames();
            var newEventGroupNames = newEventGroups.GetNames();

            // Setting Name on the old set selects the group whose cache GetCache returns for
            // ApplyCache.
            foreach (var eventType in oldEventGroupNames.Where(x => !newEventGroupNames.Any(y => string.Equals(x, y, System.StringComparison.OrdinalIgnoreCase))))
            {
                oldEventGroups.Name = eventType;
                newEventGroups.ApplyCache(oldEventGroups.GetCache());
            }
            SettingsPropertiesManager.Save(newEventGroups);
        }

        /// <summary>
        /// Follows the same pattern as ImportEventGroups, but for event classes.
        /// </summary>
        private void ImportEventClasses()
        {
            SettingsPropertiesManager.SetDatabases(OldDb, null);
            var oldEventClasses = SettingsPropertiesManager.Load("EventClass", string.Empty);

            SettingsPropertiesManager.SetDatabases(NewDb, null);
            var newEventClasses = SettingsPropertiesManager.Load("EventClass", string.Empty);

            var oldEventClassNames = oldEventClasses.GetNames();
            var newEventClassNames = newEventClasses.GetNames();

            foreach (var eventType in oldEventClassNames.Where(x => !newEventClassNames.Any(y => string.Equals(x, y, System.StringComparison.OrdinalIgnoreCase))))
            {
                oldEventClasses.Name = eventType;
                newEventClasses.ApplyCache(oldEventClasses.GetCache());
            }
            SettingsPropertiesManager.Save(newEventClasses);
        }

        /// <summary>
        /// Merges event types in several passes. It first copies types missing from the new set. It
        /// then carries display and shortcut settings from every old type. For old databases before
        /// version 6.0, it strips three colour keys from the types named in newEventTypeNames.
        /// Finally it runs a known-value fix before saving.
        /// </summary>
        private void ImportEventTypes()
        {
            SettingsPropertiesManager.SetDatabases(OldDb, null);
            var oldEventTypes = SettingsPropertiesManager.Load("EventType", string.Empty);

            SettingsPropertiesManager.SetDatabases(NewDb, null);
            var newEventTypes = SettingsPropertiesManager.Load("EventType", string.Empty);

            var oldEventTypeNames = oldEventTypes.GetNames();
            
            var newEventTypeNames = newEventTypes.GetNames();

            foreach (var eventType in oldEventTypeNames)
            {
                if (newEventTypeNames.Any(x => string.Equals(x, eventType, System.StringComparison.OrdinalIgnoreCase))) continue;

                oldEventTypes.Name = eventType;
                newEventTypes.ApplyCache(oldEventTypes.GetCache());
            }

            // This pass covers every old type, including types that already existed in the new
            // set, so the old values of these six keys replace the new ones there.
            foreach (var type in oldEventTypes.GetNames())
            {
                oldEventTypes.Name = type;

                // Only keys that the old entry actually holds are written. The fallback values
                // passed to the getters below therefore never reach the new set, and a key missing
                // from the old type leaves the new value unchanged.
                var shortcutKeyExists = oldEventTypes.HasValue("ShortcutKey");
                var displayTypeSettingExists = oldEventTypes.HasValue("DisplayType");
                var showBackgroundExists = oldEventTypes.HasValue("ShowBackground");
                var showLabelExists = oldEventTypes.HasValue("ShowLabel");
                var showCaptionExists = oldEventTypes.HasValue("ShowCaption");
                var showDurationExists = oldEventTypes.HasValue("ShowDuration");
                
                var shortcutKeyValue = oldEventTypes.GetLongValue("ShortcutKey", 0L);
                var displayTypeValue = oldEventTypes.GetStringValue("DisplayType", EventDisplayType.Bar.ToString() /* SingleClick: 086 names the default display type Bar */);
                var showBackgroundValue = oldEventTypes.GetBoolValue("ShowBackground", false);
                var showLabelValue = oldEventTypes.GetBoolValue("ShowLabel", true);
                var showCaptionValue = oldEventTypes.GetBoolValue("ShowCaption", true);
                var showDurationValue = oldEventTypes.GetBoolValue("ShowDuration", true);

                // Name is switched to the same type on the new set so the following SetValue calls
                // apply to that entry.
                newEventTypes.Name = type;

                // For example, for a type whose only stored key is ShortcutKey with value 65, only
                // ShortcutKey is set, to 65, on the new entry.
                if (shortcutKeyExists) newEventTypes.SetValue("ShortcutKey", shortcutKeyValue);
                if (displayTypeSettingExists) newEventTypes.SetValue("DisplayType", displayTypeValue);
                if (showBackgroundExists) newEventTypes.SetValue("ShowBackground", showBackgroundValue);
                if (showLabelExists) newEventTypes.SetValue("ShowLabel", showLabelValue);
                if (showCaptionExists) newEventTypes.SetValue("ShowCaption", showCaptionValue);
                if (showDurationExists) newEventTypes.SetValue("ShowDuration", showDurationValue);
            }

            if (OldDb.Version() < new System.Version(6, 0)) //These names no longer exist
            {
                foreach (var type in newEventTypeNames)
                {
                    newEventTypes.Name = type;
                    newEventTypes.Remove("AccentedColor");
                    newEventTypes.Remove("BackgroundColor");
                    newEventTypes.Remove("CaptionColor");
                }
            }

            UpgradeHelpers.FixKnownSingleClickLocationValues(newEventTypes); 

            // Save runs last, after the colour keys are removed and the values are fixed, so those
            // changes are stored.
            SettingsPropertiesManager.Save(newEventTypes);
        }

        public override string Label
        {
            get { return "User event types and shorcut keys"; }
        }
    }
}
