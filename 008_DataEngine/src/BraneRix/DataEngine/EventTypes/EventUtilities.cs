/*
 * Builds SettingsProperties from event classes, groups and types and passes each to an IData
 * through Overwrite; it also builds position event types in memory. Each save names the entry
 * after the object's identity and stores its fields under StringTable keys. The section key for
 * types matches the one CreatePositionType uses, and a group's type list is written in the
 * ';'-separated form that EventGroup.Types parses.
 */
using System;
using System.Text;
using System.Drawing;

using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.EventTypes
{
 public static class EventUtilities
 {
  public static IEventType CreatePositionType(string name, string label, Color accentedColor)
  {
   // Uses the same section key as SaveEventType but sets only the name, the label, the
   // DrawAccented key (true) and the accented color, so every other key SaveEventType writes is
   // absent from this entry.
   var properties = new SettingsProperties(StringTable.GetString(-1347867067), Constants.Settings.UserName);
   properties.Name = name;
   properties.SetValue(StringTable.GetString(-1347876482), name);
   properties.SetValue(StringTable.GetString(-1347876770), label);
   properties.SetValue(StringTable.GetString(-1347866703), true);
   // ColorTranslator.ToHtml gives a known color's name, such as Red, and "#RRGGBB" otherwise, for
   // example #FF8000 for (255,128,0). Alpha is not kept.
   properties.SetValue(StringTable.GetString(-1347868591), ColorTranslator.ToHtml(accentedColor));

   return new EventTypeDefinition(properties, null);
  }

  public static Image GetEventIcon(int index)
  {
   return null;
  }

  public static void SaveEventClass(IEventClass ec, IData data)
  {
   var properties = new SettingsProperties(StringTable.GetString(-1347867255), Constants.Settings.UserName);
   properties.Name = ec.Name;
   properties.SetValue(StringTable.GetString(-1347876482), ec.Name);
   properties.SetValue(StringTable.GetString(-1347876770), ec.Label);
   properties.SetValue(StringTable.GetString(-1347867014), ec.IsScoring);
   properties.SetValue(StringTable.GetString(-1347867030), ec.IsPeriod);

   properties.Overwrite(data);
  }

  public static void SaveEventGroup(IEventGroup group, IData data)
  {
   var properties = new SettingsProperties(StringTable.GetString(-1347867103), Constants.Settings.UserName);
   properties.Name = group.Name;
   properties.SetValue(StringTable.GetString(-1347876482), group.Name);
   properties.SetValue(StringTable.GetString(-1347876770), group.Label);
   properties.SetValue(StringTable.GetString(-1347873789), group.Description);

   var types = new StringBuilder();

   foreach (var type in group.Types)
   {
    types.Append(type.ToString());
    types.Append(';');
   }

   // TrimEnd removes the final separator, so types x and y become "x;y". A group with no types
   // stores an empty string, which EventGroup.Types reads back as an empty array.
   properties.SetValue(StringTable.GetString(-1347867083), types.ToString().TrimEnd(';'));

   properties.Overwrite(data);
  }

  public static void SaveEventType(IEventType type, IData data)
  {
   var properties = new SettingsProperties(StringTable.GetString(-1347867067), Constants.Settings.UserName);
   // The entry is named from type.Type.ToString() and not from type.Name, which is stored as a
   // separate value.
   properties.Name = type.Type.ToString();
   properties.SetValue(StringTable.GetString(-1347876482), type.Name);
   properties.SetValue(StringTable.GetString(-1347868649), type.LocationGroup);
   // DefaultDuration is stored as a tick count, so 1.5 seconds becomes 15,000,000.
   properties.SetValue(StringTable.GetString(-1347866944), type.Properties.DefaultDuration.Ticks);
   properties.SetValue(StringTable.GetString(-1347868616), type.Properties.ShortcutKey);
   properties.SetValue(StringTable.GetString(-1347876770), type.Properties.Label);
   properties.SetValue(StringTable.GetString(-1347866897), type.Properties.ShortLabel);
   properties.SetValue(StringTable.GetString(-1347866954), type.Properties.CanMove);
   properties.SetValue(StringTable.GetString(-1347866972), type.Properties.ShowBackground);
   properties.SetValue(StringTable.GetString(-1347866983), type.Properties.ShowCaption);
   properties.SetValue(StringTable.GetString(-1347866997), type.Properties.ShowDuration);
   properties.SetValue(StringTable.GetString(-1347866754), type.Properties.ShowPeakToPeak);
   properties.SetValue(StringTable.GetString(-1347866797), type.Properties.ShowAverage);
   properties.SetValue(StringTable.GetString(-1347866811), type.Properties.ShowMedian);
   properties.SetValue(StringTable.GetString(-1347866826), type.Properties.ShowMinimum);
   properties.SetValue(StringTable.GetString(-1347866840), type.Properties.ShowMaximum);
   properties.SetValue(StringTable.GetString(-1347866854), type.Properties.ShowLabel);
   properties.SetValue(StringTable.GetString(-1347866870), type.Properties.ShowOnAllSignals);
   properties.SetValue(StringTable.GetString(-1347866655), type.Properties.ShowIcon);
   properties.SetValue(StringTable.GetString(-1347866672), type.Properties.IconIndex);
   properties.SetValue(StringTable.GetString(-1347866688), type.Properties.DrawAsMark);
   properties.SetValue(StringTable.GetString(-1347866703), type.Properties.DrawAccented);
   properties.SetValue(StringTable.GetString(-1347866716), type.Properties.ShowInOverviewList);
   properties.SetValue(StringTable.GetString(-1347866723), type.Properties.SubMarker);
   properties.SetValue(StringTable.GetString(-1347866739), type.Properties.Visible);
   // DisplayType is kept only as its ToString text, so reading it back needs a parse of that text.
   properties.SetValue(StringTable.GetString(-1347866883), type.Properties.DisplayType.ToString());
   properties.SetValue(StringTable.GetString(-1347868603), ColorTranslator.ToHtml(type.Properties.CaptionColor));
   properties.SetValue(StringTable.GetString(-1347868549), ColorTranslator.ToHtml(type.Properties.BackgroundColor));
   properties.SetValue(StringTable.GetString(-1347868591), ColorTranslator.ToHtml(type.Properties.AccentedColor));
   // Custom properties are nested as the XML text from EventPropertyTemplate.ToXml, which
   // EventPropertyTemplate.FromXml can turn back into templates.
   properties.SetValue(StringTable.GetString(-1347874824), EventPropertyTemplate.ToXml(type.Properties.CustomProperties));

   properties.Overwrite(data);
  }
 }
}
