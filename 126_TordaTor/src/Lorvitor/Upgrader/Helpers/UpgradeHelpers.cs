// Written from its callers, the event-type upgrade tasks (EventType, EventTemplate and MarkerTemplate show how the
// single-click location and the display type are stored).
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW.EventTypes;

namespace Lorvitor.Upgrader.Helpers
{
	public static class UpgradeHelpers
	{
		/// <summary>
		/// Brings each event type's single-click location value into the form EventType reads: a
		/// ';'-joined list of signal group names (older layouts kept one group name, hand-edited lists
		/// carry padded, empty or repeated entries, which Groups.Find never matches). Entries are trimmed,
		/// empty and repeated ones (ignoring case) dropped; only changed values are written. The caller saves.
		/// </summary>
		public static void FixKnownSingleClickLocationValues(SettingsProperties eventTypes)
		{
			var key = EventTypeSettings.SingleClickLocationGroups;
			foreach (var name in eventTypes.GetNames())
			{
				eventTypes.Name = name;
				var value = eventTypes.GetStringValue(key, null);
				if (value == null)
					continue;

				var fixedValue = string.Join(";", value.Split(';').Select(g => g.Trim()).Where(g => g.Length > 0)
					.Distinct(StringComparer.OrdinalIgnoreCase));
				if (fixedValue != value)
					eventTypes.SetValue(key, fixedValue);
			}
		}

		/// <summary>
		/// Resets every event type display type in the database that EventDisplayType does not name
		/// (e.g. an older layout's CapPulseWidth or NumberOfPulses, which Enum.Parse rejects) to Bar, the
		/// display type MarkerTemplate and EventTypes give by default. Works on the given database
		/// only (it is made the active one), and saves the event types back to it.
		/// </summary>
		public static void ResetEventDisplayTypes(IData db)
		{
			SettingsPropertiesManager.SetDatabases(db, null);
			var eventTypes = SettingsPropertiesManager.Load("EventType", string.Empty);
			var changed = false;
			foreach (var name in eventTypes.GetNames())
			{
				eventTypes.Name = name;
				var displayType = eventTypes.GetStringValue("DisplayType", null);
				if (displayType != null && !Enum.GetNames(typeof(EventDisplayType)).Contains(displayType))
				{
					eventTypes.SetValue("DisplayType", EventDisplayType.Bar.ToString());
					changed = true;
				}
			}
			if (changed)
				SettingsPropertiesManager.Save(eventTypes);
		}
	}
}
