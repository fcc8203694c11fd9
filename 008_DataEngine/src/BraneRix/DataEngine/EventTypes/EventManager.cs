/*
 * Owns the class, type and group collections and loads them in dependency order: legacy markers in
 * the local data are migrated first, then classes, then types given the classes, then groups given
 * the types.
 */
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.EventTypes
{
 public class EventManager : IEventManager
 {
  public EventManager()
  {
   Classes = new EventClassCollection();
   Types = new EventTypeRegistry();
   Groups = new EventGroupCollection();
  }

  public IEventClasses Classes { get; private set; }

  public IEventTypes Types { get; private set; }

  public IEventGroups Groups { get; private set; }

  public void Load(IData localData, IData globalData)
  {
   LegacyMarkerMigrator.MigrateLegacyMarkers(localData);

   if (Classes != null)
   {
    Classes.Load(localData, globalData);
   }

   if (Types != null)
   {
    Types.Load(localData, globalData, Classes);
   }

   if (Groups != null)
   {
    Groups.Load(localData, globalData, Types);
   }
  }
 }
}
