using Lorvitor.ComponentModel;

/// <summary>
/// The old API's SettingsProperties.Save(localData, globalData), which LegacyMarkerMigrator calls,
/// for SettingsProperties: the category's rows in localData are replaced by the values set in memory.
/// </summary>
internal static class SettingsPropertiesSave
{
	internal static void Save(this SettingsProperties properties, IData localData, IData globalData)
	{
		localData.Delete<SettingsValue>("category = @category", properties.Category);
		localData.Write(properties.GetUserDefinedValues());
	}
}
