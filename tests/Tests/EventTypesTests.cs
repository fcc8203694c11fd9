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
