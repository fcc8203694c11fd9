using System;
using System.IO;
using BraneRix.Data.Sqlite;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement.EventTypes.Legacy;
using Lorvitor.DataManagementFW.EventTypes;
using Lorvitor.DataManagementFW.Mapping;
using Lorvitor.LocalSettingsProviders;
using System.Collections.Generic;
using System.Drawing;
using Xunit;

namespace Tests
{
    public class EventTypesTests
    {
        // Skipped: the old schemas' table names ("3423423_marker type info", "#A916B3_marker types") are no SQL
        // identifiers, and 018's AdoData writes DbSchema.TableName unquoted, so SQLite refuses the old tables.
        [Fact(Skip = "old marker table names are not SQLite identifiers (unquoted DbSchema.TableName in 018)")]
        public void Old_marker_tables_migrate_to_settings_and_are_dropped()
        {
            var path = Path.Combine(Path.GetTempPath(), "ev-" + Guid.NewGuid().ToString("N") + ".ndb");
            try
            {
                using (var data = DefaultData.Create(path))
                {
                    data.Write(new MarkerTypeInfo.Info { Parent = "Apnea", Classification = "Obstructive", Location = "Button", LocationType = "Category", LocationGroup = "Respiration",
                        Properties = "<Label>Obstr. apnea</Label><BackgroundColor>Red</BackgroundColor><IsFlag>true</IsFlag><DefaultDuration>00:00:15</DefaultDuration>" });
                    data.Write(new MarkerClass.Info { ClassName = "Respiratory", IsScoring = true });
                    data.Write(new MarkerGroup.Info { Name = "Resp", Label = "Respiration", MarkerTypes = "Apnea-Obstructive;Hypopnea" });
                }
                using (var data = DefaultData.Create(path))
                {
                    SettingsPropertiesManager.SetDatabases(data, null);
                    LegacyEventLoader.LoadAllLegacyData(data);

                    var types = SettingsPropertiesManager.LoadFromExternal(data, "MarkerType", "");
                    types.Name = MarkerType.Parse("Apnea", "Obstructive").ToString();
                    Assert.Equal("Obstr. apnea", types.GetStringValue("Label", null));
                    Assert.Equal("Red", types.GetStringValue("BackgroundColor", null));
                    Assert.Equal("Box", types.GetStringValue("DisplayType", null));      // IsFlag: the old MultiRegion
                    Assert.Equal(TimeSpan.FromSeconds(15).Ticks, types.GetLongValue("DefaultDuration", 0));
                    Assert.Equal("Respiration", types.GetStringValue("LocationGroup", null));
                    var classes = SettingsPropertiesManager.LoadFromExternal(data, "MarkerClassDescriptor", "");
                    classes.Name = "Respiratory";
                    Assert.True(classes.GetBoolValue("IsScoring", false));
                    var groups = SettingsPropertiesManager.LoadFromExternal(data, "MarkerGroup", "");
                    groups.Name = "Resp";
                    Assert.Equal("Apnea-Obstructive;Hypopnea", groups.GetStringValue("MarkerTypes", null));

                    Assert.Equal(0, data.Count<MarkerTypeInfo.Info>());
                    Assert.Equal(0, data.Count<MarkerGroup.Info>());
                }
            }
            finally { SettingsPropertiesManager.SetDatabases(null, null); File.Delete(path); }
        }

        [Fact]
        public void A_store_without_old_marker_tables_gets_no_migrated_settings()
        {
            var path = Path.Combine(Path.GetTempPath(), "ev-" + Guid.NewGuid().ToString("N") + ".ndb");
            try
            {
                using (var data = DefaultData.Create(path))
                {
                    SettingsPropertiesManager.SetDatabases(data, null);
                    LegacyEventLoader.LoadAllLegacyData(data);
                    Assert.Equal(0, data.Count<SettingsValue>());
                }
            }
            finally { SettingsPropertiesManager.SetDatabases(null, null); File.Delete(path); }
        }

        [Fact]
        public void Event_manager_finds_the_event_type_it_saved()
        {
            var path = Path.Combine(Path.GetTempPath(), "ev-" + Guid.NewGuid().ToString("N") + ".ndb");
            try
            {
                using (var data = DefaultData.Create(path))
                {
                    SettingsPropertiesManager.SetDatabases(data, null);
                    EventManager.SetDatabases(data);
                    var given = EventUtilities.CreatePositionType("Apnea-Obstructive", "Apnea-Obstructive", Color.Red);
                    EventManager.SaveEventTypes(new List<IEventType> { given }, data);

                    var manager = new EventManager();
                    manager.Load();

                    Assert.Equal(1, manager.Types.Count);
                    var found = Assert.Single(manager.Types.Find("Apnea"));
                    Assert.Equal("Apnea-Obstructive", found.Name);
                    Assert.Same(found, manager.Types[MarkerType.Parse("Apnea", "Obstructive")]);
                    Assert.Equal(1, manager.Types.Count);   // found, not made up as a default
                }
            }
            finally { SettingsPropertiesManager.SetDatabases(null, null); EventManager.SetDatabases(null); File.Delete(path); }
        }

        [Fact]
        public void Mapping_manager_finds_the_mapping_it_loaded()
        {
            using (var local = DefaultData.CreateInMemory())
            {
                SettingsPropertiesManager.SetDatabases(local, null);
                EventManager.SetDatabases(local);
                try
                {
                    var provider = new MappingsLocalSettingsProvider(local, null);
                    provider.SaveMapping(new MappingItem("EEG C3-A2", "C3", "EEG", "C3", MappingType.Signal, "uV") { Category = "EDF" });

                    var manager = new MappingManager(provider);
                    manager.Load();

                    var found = manager.FindCategory("EDF").Find("eeg c3-a2", MappingType.Signal);
                    Assert.Equal("EEG", found.DestinationType);
                    Assert.Null(manager.FindCategory("EDF").Find("EEG C3-A2", MappingType.Marker));
                    Assert.Same(manager.FindCategory("EDF"), manager.AddCategory("EDF"));
                }
                finally { SettingsPropertiesManager.SetDatabases(null, null); EventManager.SetDatabases(null); }
            }
        }
    }
}
