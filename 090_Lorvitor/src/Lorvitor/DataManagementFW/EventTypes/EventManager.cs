/*
 * Loads, imports and saves event classes, types and groups kept in per-user settings. Load fills
 * the three collections in dependency order: classes first, then types linked to those classes,
 * then groups that look up those types. The Importable methods repeat the same steps against
 * another database and put the results into new collections. The Save methods write settings back
 * through SettingsPropertiesManager.SaveDirect. The local database is static and shared by all
 * instances, so SetDatabases has to run before Load or the Save overloads that take no database.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Constants;
using Lorvitor.DataManagement.EventTypes.Legacy;
using Lorvitor.SystemUtilities.Extensions;
using DataEngine = BraneRix.DataEngine;

namespace Lorvitor.DataManagementFW.EventTypes
{
	public class EventManager : IEventManager
	{
		/// <summary>
		/// Set only by SetDatabases. Load and the Save overloads without a database argument use
		/// it.
		/// </summary>
		private static IData _localData;

		private IEventClasses _classes;
		public IEventClasses Classes => _classes;

		private void SetClasses(IEventClasses types)
		{
			_classes = types;
		}

		private IEventTypes _types;
		public IEventTypes Types => _types;

		private void SetTypes(IEventTypes types)
		{
			_types = types;
		}

		private IEventGroups _groups;
		public IEventGroups Groups => _groups;

		private void SetGroups(IEventGroups groups)
		{
			_groups = groups;
		}

		public static void SetDatabases(IData localData)
		{
			_localData = localData;
		}
		
		public void Load()
		{
			// Legacy data is loaded before any of the settings below are read.
			LegacyEventLoader.LoadAllLegacyData(_localData);
			
			if(Classes != null)
			{
				LoadEventClasses();
			}

			if(Types != null)
			{
				// Types load after classes so that each type can be linked to its class.
				Types.Load(Classes);
			}

			if(Groups != null)
			{
				LoadEventGroups(Types);
			}
		}

		/// <summary>
		/// All three collections are created here, so Load finds them non-null.
		/// </summary>
		public EventManager()
		{
			SetClasses(new EventClassCollection());
			SetTypes(new EventTypes());
			SetGroups(new EventGroupCollection());
		}

		public void LoadEventGroups(IEventTypes eventTypes)
		{
			// properties works as a cursor: setting Name selects one item, and GetCache captures
			// that item's values for a single group.
			var properties = SettingsPropertiesManager.Load(SettingsNames.EventGroup, Settings.UserName);

			var groups = properties.GetNames();
			Groups.Clear();

			foreach(var group in groups)
			{
				properties.Name = group;
				var item = new EventGroup(properties.GetCache(), eventTypes);
				//set original focu label
				if(properties.IsDefaultValue(EventGroupSettings.Label) || Settings.AdminMode)
				{
					// The resource key is the group name with spaces removed, e.g. "My Group"
					// becomes "EventGroup_MyGroup". The resource text replaces the label when the
					// stored label is still the default or admin mode is on. A missing or empty
					// resource keeps the stored label.
					var name = "EventGroup_" + item.Name.Replace(" ", string.Empty);
					var groupLabel = DataEngine.MarkerTypes.ResourceManager.GetString(name);
					if(!string.IsNullOrEmpty(groupLabel))
					{
						item.Label = groupLabel;
					}
				}
				// Groups are keyed by the lower-cased setting name.
				Groups.Add(group.ToLower(), item);
			}
		}

		public void LoadEventClasses()
		{
			var properties = SettingsPropertiesManager.Load(SettingsNames.EventClass, Settings.UserName);
			var c = properties.GetNames();
			// The collection is cleared before it is refilled, so classes no longer in settings
			// disappear.
			Classes.Clear();
			foreach(var className in c)
			{
				properties.Name = className;
				if(!string.IsNullOrEmpty(className))
				{
					// A class with no stored Name gets its key as both name and label, and these
					// are written into the settings values.
					if(!properties.ValueExists(EventClassSettings.Name))
					{
						properties.SetValue(EventClassSettings.Name, className);
						properties.SetValue(EventClassSettings.Label, className);
					}
					
					var @class = new EventClass(properties.GetCache());
					//set original focu label
					if(properties.IsDefaultValue(EventClassSettings.Label) || Settings.AdminMode)
					{
						var name = "EventClass_" + @class.Name.Replace(" ", string.Empty);
						var classLabel = DataEngine.MarkerTypes.ResourceManager.GetString(name);
						if(!string.IsNullOrEmpty(classLabel))
						{
							@class.Label = classLabel;
						}
					}
					// Classes are keyed by the lower-cased setting name.
					Classes.Add(className.ToLower(), @class);
				}
			}
		}

		public static IEventTypes GetImportableEventTypes(IData importDb)
		{
			var eventClasses = GetImportableEventClasses(importDb);

			// Classes come from the same import database, so the types link to imported classes
			// rather than local ones.
			return EventTypes.LoadFromDb(importDb, eventClasses);
		}


		public static IEventClasses GetImportableEventClasses(IData importDb)
		{
			// Same steps as LoadEventClasses, but the results go into a new collection and Classes
			// is not touched.
			var classCache = new EventClassCollection();
			
			var properties = 
				SettingsPropertiesManager.GetImportableItems(importDb, SettingsNames.EventClass, Settings.UserName);

			var classes = properties.GetNames();

			foreach (var className in classes)
			{
				//reset name because enumerating through findItems changes it back to default.
				properties.Name = className;
				if (!string.IsNullOrEmpty(className))
				{
					if (!properties.ValueExists(EventClassSettings.Name))
					{
						properties.SetValue(EventClassSettings.Name, className);
						properties.SetValue(EventClassSettings.Label, className);
					}

					var @class = new EventClass(properties.GetCache());
					//set original focu label
					if (properties.IsDefaultValue(EventClassSettings.Label) || Settings.AdminMode)
					{
						var name = "EventClass_" + @class.Name.Replace(" ", string.Empty);
						var classLabel = DataEngine.MarkerTypes.ResourceManager.GetString(name);
						if (!string.IsNullOrEmpty(classLabel))
						{
							@class.Label = classLabel;
						}
					}
					classCache.Add(className.ToLower(), @class);
				}
			}
			return classCache;
		}

		#region Static Methods


		public static IEventGroups GetImportableEventGroups(IData importDatabase)
		{
			var groupCache = new EventGroupCollection();
			
			var properties =
				SettingsPropertiesManager.GetImportableItems(importDatabase, SettingsNames.EventGroup, Settings.UserName);
			
			var groups = properties.GetNames();
			
			string groupLabel;

			// These types are built from their own freshly loaded import classes, separate from
			// any collection that GetImportableEventTypes returns.
			var types = EventTypes.LoadFromDb(importDatabase, GetImportableEventClasses(importDatabase));

			foreach(var group in groups)
			{
				//reset name because enumerating through findItems changes it back to default.
				properties.Name = group;
				var item = new EventGroup(properties.GetCache(), types);
				//set original focu label
				if(properties.IsDefaultValue(EventGroupSettings.Label) || Settings.AdminMode)
				{
					var name = "EventGroup_" + item.Name.Replace(" ", string.Empty);
					groupLabel = DataEngine.MarkerTypes.ResourceManager.GetString(name);
					if(!string.IsNullOrEmpty(groupLabel))
					{
						item.Label = groupLabel;
					}
				}
				groupCache.Add(group.ToLower(), item);
			}
			return groupCache;
		}

		public static void SaveEventGroups(List<IEventGroup> groups)
		{
			// Uses the static database set by SetDatabases.
			SaveEventGroups(groups, _localData);
		}

		public static void SaveEventGroups(List<IEventGroup> groups, IData data)
		{
			// Only groups in the list are written, and they are all saved in one SaveDirect call
			// at the end.
			var properties = 
				SettingsPropertiesManager.LoadFromExternal(data, SettingsNames.EventGroup, Settings.UserName);

			foreach(var group in groups)
			{
				//set the properties name to the group name before this, 
				//in case groups have been swapped around...
				properties.Name = group.Name;
				properties.SetValue(EventGroupSettings.Name, group.Name); 
				properties.SetValue(EventGroupSettings.Label, group.Label);
				properties.SetValue(EventGroupSettings.Description, group.Description);
				var types = new StringBuilder();
				foreach(var type in group.Types)
				{
					// Each type is written by its ToString, which for EventType is its name. For
					// example, types A and B give "A;B" once the trailing semicolon is trimmed.
					types.Append(type);
					types.Append(Delimeters.SemiColon);
				}
				
				properties.SetValue(EventGroupSettings.EventTypes, types.ToString().TrimEnd(Delimeters.SemiColon));
			}
			SettingsPropertiesManager.SaveDirect(data, properties);
		}

		public static void SaveEventTypes(List<IEventType> types)
		{
			SaveEventTypes(types, _localData);
		}

		
		/// <summary>
		/// Writes each type's settings first, then the settings of every distinct class those types
		/// reference. Types with no class add nothing to the class list.
		/// </summary>
		public static void SaveEventTypes(List<IEventType> types, IData data)
		{
			var properties = 
				SettingsPropertiesManager.LoadFromExternal(data, SettingsNames.EventType, Settings.UserName);

			var classesToSave = new List<IEventClass>();
			foreach(var type in types)
			{
				// Each class is kept only once, so a class shared by several types is written a
				// single time.
				if (!classesToSave.Contains(type.Class) && type.Class != null)
					classesToSave.Add(type.Class);

				// Selects the type's entry by its ToString, which for EventType is its name.
				properties.Name = type.ToString();
				properties.SetValue(EventTypeSettings.Name, type.Name);
				properties.SetValue(EventTypeSettings.LocationGroup, type.LocationGroup);
				properties.SetValue(EventTypeSettings.SingleClickLocationGroups, type.SingleClickLocationGroups.SemiColonJoin());
				// The duration is stored as ticks.
				properties.SetValue(EventTypeSettings.DefaultDuration, type.Properties.DefaultDuration.Ticks);
				properties.SetValue(EventTypeSettings.ShortcutKey, type.Properties.ShortcutKey);
				properties.SetValue(EventTypeSettings.Label, type.Properties.Label);
				properties.SetValue(EventTypeSettings.ShortLabel, type.Properties.ShortLabel);
				properties.SetValue(EventTypeSettings.CanMove, type.Properties.CanMove);
				properties.SetValue(EventTypeSettings.ShowBackground, type.Properties.ShowBackground);
				properties.SetValue(EventTypeSettings.ShowCaption, type.Properties.ShowCaption );
				properties.SetValue(EventTypeSettings.ShowDuration, type.Properties.ShowDuration);
				properties.SetValue(EventTypeSettings.ShowPeakToPeak, type.Properties.ShowPeakToPeak);
				properties.SetValue(EventTypeSettings.ShowInAllSignals, type.Properties.ShowOnAllSignals);
				properties.SetValue(EventTypeSettings.AlwaysDrawInstance, type.Properties.DrawAsMark);
				properties.SetValue(EventTypeSettings.DrawAccented, type.Properties.DrawAccented);
				properties.SetValue(EventTypeSettings.ShowInOverviewList, type.Properties.ShowInOverviewList);
				properties.SetValue(EventTypeSettings.SubMarker, type.Properties.SubMarker);
				properties.SetValue(EventTypeSettings.Visible, type.Properties.Visible);
				properties.SetValue(EventTypeSettings.DrawState, type.Properties.DisplayType.ToString());
				// Colors are stored as HTML color strings through ColorTranslator.
				properties.SetValue(EventTypeSettings.CaptionColor, ColorTranslator.ToHtml(type.Properties.CaptionColor));
				properties.SetValue(EventTypeSettings.BackgroundColor, ColorTranslator.ToHtml(type.Properties.BackgroundColor));
				properties.SetValue(EventTypeSettings.AccentedColor, ColorTranslator.ToHtml(type.Properties.AccentedColor));
				// Custom properties are stored as XML from EventPropertyTemplate.ToXml, which
				// FromXml can read back.
				properties.SetValue(EventTypeSettings.CustomProperties, EventPropertyTemplate.ToXml(type.Properties.CustomProperties));
			}
			
			var classProperties = 
				SettingsPropertiesManager.LoadFromExternal(data, SettingsNames.EventClass, Settings.UserName);

			foreach(var eventClass in classesToSave)
			{
				classProperties.Name = eventClass.Name;
				classProperties.SetValue(EventClassSettings.Name, eventClass.Name);
				classProperties.SetValue(EventClassSettings.Label, eventClass.Label);
				classProperties.SetValue(EventClassSettings.IsScoring, eventClass.IsScoring);
				classProperties.SetValue(EventClassSettings.IsPeriod, eventClass.IsPeriod);
			}
			// Type settings are saved before class settings.
			SettingsPropertiesManager.SaveDirect(data, properties);
			SettingsPropertiesManager.SaveDirect(data, classProperties);
		} 

		#endregion
	}
}
