#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

using BraneRix.ComponentModel;
using Lorvitor.ComponentModel;

#endregion

namespace BraneRix.DataEngine.EventTypes
{
 /// <summary>
 /// Wraps one stored group record; apart from the editable label, every value is read from the
 /// settings each time it is asked for.
 /// </summary>
 public class EventGroup : IEventGroup
 {
  private SettingsProperties settings;
  private IEventTypes eventTypes;
  private string label;

  public EventGroup(SettingsProperties properties, IEventTypes types)
  {
   settings = properties;
   eventTypes = types;

   // The label is copied once here, so a later Label assignment changes only this object and not
   // the settings.
   label = settings.GetStringValueOrDefault(StringTable.GetString(-1347876770), string.Empty);
  }

  public string Name { get { return settings.GetStringValue(StringTable.GetString(-1347876482), string.Empty); } }

  public string Label { get { return label; } set { label = value; } }

  public string Description
  {
   get
   {
    return settings.GetStringValue(StringTable.GetString(-1347873789), string.Empty);
   }
  }

  public override string ToString()
  {
   return Label;
  }

  public IEventType[] Types
  {
   get
   {
    var types = new List<IEventType>();

    // The member list is one string of marker type texts separated by semicolons, in the form
    // SaveEventGroup writes.
    var allTypes = settings.GetStringValue(StringTable.GetString(-1347867083), string.Empty);

    if (!string.IsNullOrEmpty(allTypes))
    {
     // RemoveEmptyEntries drops empty pieces, so a trailing or doubled semicolon adds no entry.
     var typesAsArray = allTypes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

     foreach (var type in typesAsArray)
     {
      types.Add(eventTypes[MarkerType.Parse(type)]);
     }
    }

    return types.ToArray();
   }
  }

  public bool Contains(MarkerType markerType)
  {
   // Types is rebuilt from the settings string on every call, so this loop parses the whole list
   // each time.
   foreach (var eventType in Types)
   {
    if (eventType.Type.IsTheSameTypeAs(markerType))
    {
     return true;
    }
   }

   return false;
  }

  public bool HasScoringEvents
  {
   get
   {
    foreach (var eventType in Types)
    {
     // A member type without a class counts as not scoring.
     if (eventType.Class != null && eventType.Class.IsScoring)
     {
      return true;
     }
    }

    return false;
   }
  }
 }

}
