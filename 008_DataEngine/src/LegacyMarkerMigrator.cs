/*
 * Moves the legacy marker types, classes and groups stored in the data into three settings
 * collections, then deletes the legacy records. MigrateLegacyMarkers drives the flow. Each Import
 * method walks every record of one legacy kind and writes one named settings entry per record, and
 * saving and deleting happen only after all three imports. The class collection uses the same
 * section identifier that EventClassCollection.Load reads. The type collection uses the one that
 * EventClassCollection.CreateSettings uses.
 */
using System.Drawing;
using Lorvitor.ComponentModel;
using MarkerTemplate = Lorvitor.DataManagement.EventTypes.Legacy.MarkerTemplate;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel.Extensions;
using Constants = Lorvitor.ComponentModel.Constants;
using BraneRix.DataEngine.EventTypes.Legacy;

internal static class LegacyMarkerMigrator
{
	// Methods
	internal static void ImportMarkerTypes(IData data, SettingsProperties settings)
	{
		BraneRix.DataEngine.EventTypes.Legacy.MarkerTypeInfo.Info[] infoArray = data.All<BraneRix.DataEngine.EventTypes.Legacy.MarkerTypeInfo.Info>().ConvertTo<BraneRix.DataEngine.EventTypes.Legacy.MarkerTypeInfo.Info>();
		int index = 0;
		int length = infoArray.Length;
		while (index < length)
		{
			BraneRix.DataEngine.EventTypes.Legacy.MarkerTypeInfo.Info info =infoArray[index];
			
			// A record that throws is skipped from that point on. Values already written for it
			// stay in the settings, and the loop goes on with the next record.
			try
			{
				MarkerTemplate template;
				// Assigning Name first selects the entry that the following SetValue calls fill,
				// and MarkerType.Parse builds that name from the parent and the classification.
				settings.Name = MarkerType.Parse(info.Parent, info.Classification).ToString();
				settings.SetValue(StringTable.GetString(-1347876482), settings.Name);
				settings.SetValue(StringTable.GetString(-1347868444), info.Location);
				settings.SetValue(StringTable.GetString(-1347868649), info.LocationGroup);
				settings.SetValue(StringTable.GetString(-1347868529), info.LocationType);
				template = new MarkerTemplate();
				template.FromXml(info.Properties);
				// Colors are stored as HTML strings: a named color gives its name, and a plain RGB
				// color such as (255, 0, 0) gives "#FF0000". Alpha is not kept.
				settings.SetValue(StringTable.GetString(-1347868591), ColorTranslator.ToHtml(template.AccentedColor));
				settings.SetValue(StringTable.GetString(-1347868549), ColorTranslator.ToHtml(template.BackgroundColor));
				settings.SetValue(StringTable.GetString(-1347866954), template.CanMove);
				settings.SetValue(StringTable.GetString(-1347868603), ColorTranslator.ToHtml(template.CaptionColor));
				// The duration is stored as ticks, so 2 seconds becomes 20,000,000.
				settings.SetValue(StringTable.GetString(-1347866944), template.DefaultDuration.Ticks);
				// The display type is stored as its enum name.
				settings.SetValue(StringTable.GetString(-1347866883), template.DisplayType.ToString());
				settings.SetValue(StringTable.GetString(-1347866703), template.DrawAccented);
				settings.SetValue(StringTable.GetString(-1347866688), template.DrawAsMark);
				settings.SetValue(StringTable.GetString(-1347876770), template.Label);
				// The shortcut key is stored as its numeric value, widened to long.
				settings.SetValue(StringTable.GetString(-1347868616), (long)template.ShortcutKey);
				settings.SetValue(StringTable.GetString(-1347866972), template.ShowBackground);
				settings.SetValue(StringTable.GetString(-1347866983), template.ShowCaption);
				settings.SetValue(StringTable.GetString(-1347866997), template.ShowDuration);
				settings.SetValue(StringTable.GetString(-1347866716), template.ShowInOverviewList);
				settings.SetValue(StringTable.GetString(-1347866854), template.ShowLabel);
				settings.SetValue(StringTable.GetString(-1347866870), template.ShowOnAllSignals);
				settings.SetValue(StringTable.GetString(-1347866754), template.ShowPeakToPeak);
				settings.SetValue(StringTable.GetString(-1347866897), template.SmallLabel);
				settings.SetValue(StringTable.GetString(-1347866723), template.SubMarker);
				settings.SetValue(StringTable.GetString(-1347866739), template.Visible);
			}
			catch
			{
			}
			
			index++;
		}
	}

	internal static void ImportMarkerClasses(IData data, SettingsProperties settings)
	{
		BraneRix.DataEngine.EventTypes.Legacy.MarkerClass.Info[] infoArray = data.All<BraneRix.DataEngine.EventTypes.Legacy.MarkerClass.Info>().ConvertTo<BraneRix.DataEngine.EventTypes.Legacy.MarkerClass.Info>();
		int index = 0;
		int length = infoArray.Length;
		while (index < length)
		{
			BraneRix.DataEngine.EventTypes.Legacy.MarkerClass.Info info =infoArray[index];
			
			try
			{
				settings.Name = info.ClassName;
				settings.SetValue(StringTable.GetString(-1347876482), info.ClassName);
				// A legacy class has no separate label, so its name serves as both. The period
				// flag is always written as false.
				settings.SetValue(StringTable.GetString(-1347876770), info.ClassName);
				settings.SetValue(StringTable.GetString(-1347867030), false);
				settings.SetValue(StringTable.GetString(-1347867014), info.IsScoring);
			}
			catch
			{
			}
			
			index++;
		}
	}

	internal static void ImportMarkerGroups(IData data, SettingsProperties settings)
	{
		BraneRix.DataEngine.EventTypes.Legacy.MarkerGroup.Info[] infoArray = data.All<BraneRix.DataEngine.EventTypes.Legacy.MarkerGroup.Info>().ConvertTo<BraneRix.DataEngine.EventTypes.Legacy.MarkerGroup.Info>();
		int index = 0;
		int length = infoArray.Length;
		while (index < length)
		{
			BraneRix.DataEngine.EventTypes.Legacy.MarkerGroup.Info info =infoArray[index];
			
			try
			{
				settings.Name = info.Name;
				settings.SetValue(StringTable.GetString(-1347876482), info.Name);
				settings.SetValue(StringTable.GetString(-1347876770), info.Label);
				// The group's marker type list is stored as the record gives it.
				settings.SetValue(StringTable.GetString(-1347867083), info.MarkerTypes);
			}
			catch
			{
			}
			
			index++;
		}
	}

	internal static void DeleteLegacyMarkers(IData data)
	{
		// Removes every record of all three legacy kinds, whether or not its import succeeded.
		data.DeleteAll<BraneRix.DataEngine.EventTypes.Legacy.MarkerTypeInfo.Info>();
		data.DeleteAll<BraneRix.DataEngine.EventTypes.Legacy.MarkerClass.Info>();
		data.DeleteAll<BraneRix.DataEngine.EventTypes.Legacy.MarkerGroup.Info>();
	}

	internal static void MigrateLegacyMarkers(IData data)
	{
		// One collection per legacy kind, each with its own section identifier.
		SettingsProperties properties =new SettingsProperties(StringTable.GetString(-1347867067), Constants.Settings.UserName);
		SettingsProperties properties2 =new SettingsProperties(StringTable.GetString(-1347867255), Constants.Settings.UserName);
		SettingsProperties properties3 =new SettingsProperties(StringTable.GetString(-1347867103), Constants.Settings.UserName);
		ImportMarkerTypes(data, properties);
		ImportMarkerClasses(data, properties2);
		ImportMarkerGroups(data, properties3);
		// Only a non-empty marker type collection leads to saving. With no legacy types, the
		// imported classes and groups are not saved and no legacy record is deleted.
		if (!properties.IsEmpty)
		{
			properties.Save(data, null);
			properties2.Save(data, null);
			properties3.Save(data, null);
			// Deletion comes after all three saves, so if a save throws, the legacy records are
			// kept.
			DeleteLegacyMarkers(data);
		}
	}
}
