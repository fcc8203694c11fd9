/*
 * Exercises the event, mapping and layout settings stores against SQLite files or in-memory
 * databases. Most tests first point the process-wide SettingsPropertiesManager and EventManager at
 * the test database and reset both to null in finally. That is why the class sits in the
 * PluginLoader collection, whose tests xUnit runs one at a time. The tests check that a store
 * without old marker tables gains nothing and that a saved event type loads back. They also check
 * that old marker tables migrate to event types and are dropped, that mapping lookups ignore name
 * case, and that the limited layout provider lists only default perspectives.
 */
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
    // the settings databases are process-wide too
    [Collection("PluginLoader")]
    public class EventTypesTests
    {
        [Fact]
        public void A_store_without_old_marker_tables_gets_no_migrated_settings()
        {
            // Each test gets a unique .ndb in the temp folder, deleted in finally even when an
            // assertion fails.
            var path = Path.Combine(Path.GetTempPath(), "ev-" + Guid.NewGuid().ToString("N") + ".ndb");
            try
            {
                using (var data = DefaultData.Create(path))
                {
                    SettingsPropertiesManager.SetDatabases(data, null);
                    LegacyEventLoader.LoadAllLegacyData(data);
                    // No SettingsValue rows at all: loading legacy data without its tables must
                    // write nothing.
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
                    // Saved through the static API, then read back by a separate manager instance,
                    // which shows the data went through the database.
                    EventManager.SaveEventTypes(new List<IEventType> { given }, data);

                    var manager = new EventManager();
                    manager.Load();

                    Assert.Equal(1, manager.Types.Count);
                    // Finding by the parent name Apnea alone returns the one type whose full name
                    // is Apnea-Obstructive.
                    var found = Assert.Single(manager.Types.Find("Apnea"));
                    Assert.Equal("Apnea-Obstructive", found.Name);
                    // Parsing Apnea and Obstructive must reach that same object.
                    Assert.Same(found, manager.Types[MarkerType.Parse("Apnea", "Obstructive")]);
                    // found, not made up as a default
                    Assert.Equal(1, manager.Types.Count);
                }
            }
            finally { SettingsPropertiesManager.SetDatabases(null, null); EventManager.SetDatabases(null); File.Delete(path); }
        }

        [Fact]
        public void Old_marker_tables_in_a_sqlite_file_migrate_to_event_types_and_are_dropped()
        {
            var path = Path.Combine(Path.GetTempPath(), "ev-" + Guid.NewGuid().ToString("N") + ".ndb");
            // The old tables as the migration reads them (its rows' schemas): names with spaces and a leading digit.
            var types = ((IDbSerializable)new MarkerTypeInfo.Info()).GetSchema().TableName;
            var classes = ((IDbSerializable)new MarkerClass.Info()).GetSchema().TableName;
            // The test pins the exact table name, so any change to the row schema's name fails
            // here first.
            Assert.Equal("3423423_marker type info", types);
            try
            {
                using (var old = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + path))
                {
                    old.Open();
                    var c = old.CreateCommand();
                    // Only the quoted table names are concatenated into the SQL, and row values go
                    // through parameters. The second insert reuses @p, so the class row names the
                    // same parent, Apnea.
                    c.CommandText = "CREATE TABLE \"" + types + "\" (id INTEGER PRIMARY KEY, Classification TEXT, Parent TEXT, Location TEXT, LocationType TEXT, LocationGroup TEXT, Properties TEXT);"
                                  + "CREATE TABLE \"" + classes + "\" (id INTEGER PRIMARY KEY, TypeName TEXT, IsScoring INTEGER(8), Properties TEXT);"
                                  + "INSERT INTO \"" + types + "\" (Classification, Parent, Location, LocationType, LocationGroup, Properties) VALUES (@c, @p, @l, @lt, @lg, @x);"
                                  + "INSERT INTO \"" + classes + "\" (TypeName, IsScoring, Properties) VALUES (@p, 1, '');";
                    c.Parameters.AddWithValue("@c", "Obstructive");
                    c.Parameters.AddWithValue("@p", "Apnea");
                    c.Parameters.AddWithValue("@l", "Button");
                    c.Parameters.AddWithValue("@lt", "Category");
                    c.Parameters.AddWithValue("@lg", "Respiratory");
                    // Properties are stored as XML-like elements, and the asserts below expect the
                    // colour, a 20-second duration and the F5 key to come through as typed values.
                    c.Parameters.AddWithValue("@x", "<Label>Obstr. apnea</Label><BackgroundColor>#FF0000</BackgroundColor><DefaultDuration>00:00:20</DefaultDuration><ShortcutKey>F5</ShortcutKey>");
                    c.ExecuteNonQuery();
                }
                // Clearing the pools keeps a pooled connection from still holding the file when
                // DefaultData opens the same path.
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();

                using (var data = DefaultData.Create(path))
                {
                    SettingsPropertiesManager.SetDatabases(data, null);
                    EventManager.SetDatabases(data);
                    var manager = new EventManager();
                    // migrates the old tables first, then reads the event catalogue
                    manager.Load();

                    // The type name is the parsed marker type's string form, not the raw
                    // Classification or Parent alone.
                    var type = manager.Types[MarkerType.Parse("Apnea", "Obstructive")];
                    Assert.Equal(MarkerType.Parse("Apnea", "Obstructive").ToString(), type.Name);
                    Assert.Equal("Obstr. apnea", type.Properties.Label);
                    Assert.Equal(Color.Red, type.Properties.BackgroundColor);
                    Assert.Equal(TimeSpan.FromSeconds(20), type.Properties.DefaultDuration);
                    Assert.Equal((long)System.Windows.Forms.Keys.F5, type.Properties.ShortcutKey);
                    Assert.Equal("Respiratory", type.LocationGroup);
                    // IsScoring 1 in the old class row is expected to make the class a scoring
                    // class.
                    Assert.True(manager.Classes.Find(MarkerType.Parse("Apnea", "Obstructive")).IsScoring);
                    // dropped once the settings are saved
                    Assert.False(data.TableExists(types));
                    Assert.False(data.TableExists(classes));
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
                    // Stored with the source name EEG C3-A2 under category EDF, with type Signal.
                    provider.SaveMapping(new MappingItem("EEG C3-A2", "C3", "EEG", "C3", MappingType.Signal, "uV") { Category = "EDF" });

                    var manager = new MappingManager(provider);
                    manager.Load();

                    // A lower-case name still finds the mapping, so lookups ignore case.
                    var found = manager.FindCategory("EDF").Find("eeg c3-a2", MappingType.Signal);
                    Assert.Equal("EEG", found.DestinationType);
                    // The same name with MappingType.Marker finds nothing, because the type is
                    // part of the key.
                    Assert.Null(manager.FindCategory("EDF").Find("EEG C3-A2", MappingType.Marker));
                    // Adding an existing category returns the one already loaded rather than a new
                    // one.
                    Assert.Same(manager.FindCategory("EDF"), manager.AddCategory("EDF"));
                }
                finally { SettingsPropertiesManager.SetDatabases(null, null); EventManager.SetDatabases(null); }
            }
        }

        [Fact]
        public void Limited_layout_provider_hands_out_only_the_default_perspectives()
        {
            using (var global = DefaultData.CreateInMemory())
            {
                // The ordinary provider writes both perspectives into the same database that the
                // limited provider then reads.
                var stored = new BraneRix.UI.Core.SettingsProviderFactory(global, null, null).WorkspaceLayoutSettingsProvider;
                stored.SavePerspective(Lorvitor.ComponentModel.Constants.WorkspacePerspectiveIDs.PSG, "PSG", new Tuple<Guid, string>[0], new byte[] { 1 }, null);
                stored.SavePerspective(Guid.NewGuid(), "Mine", new Tuple<Guid, string>[0], new byte[] { 2 }, null);
                var provider = new LimitedWorkspaceLayoutLocalSettingsProvider(global);

                // Only the PSG default is listed, and the one with a new Guid is left out.
                var found = Assert.Single(provider.GetPerspectives());
                Assert.Equal("PSG", found.Label);
                // read-only: nothing is removed
                provider.DeletePerspective(Lorvitor.ComponentModel.Constants.WorkspacePerspectiveIDs.PSG);
                Assert.Single(provider.GetPerspectives());
            }
        }
    }
}
