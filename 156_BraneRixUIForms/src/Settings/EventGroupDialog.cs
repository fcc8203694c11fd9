// Written from its callers. Derived from its only caller
// (EventGroupEditor): like SignalGroupDialog it edits one event group ("Label" and the
// ';'-separated "Types" keys of event types) in the properties it is given.
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Settings
{
  public class EventGroupDialog : GroupDialog
  {
    public EventGroupDialog(string groupName, SettingsProperties properties, SettingsProperties eventClassProperties, SettingsProperties eventTypeProperties, string[] groupNames)
      : base("Event Group", groupName, properties, eventTypeProperties, groupNames)
    {
    }
  }
}
