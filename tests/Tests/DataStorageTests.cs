/*
 * Exercises the settings storage built on DefaultData, which keeps data in a sqlite file or in
 * memory. The tests cover reading back after reopening a file, local values overriding global ones
 * in OverridableData, and the mapping and filter-preference providers that merge a global store
 * with a local one. They also cover change tracking in mapping categories and export of a log
 * table as separated text with quoting. The remaining checks cover device helpers (pin
 * calculation, SSDP response parsing), recording-database corruption and the temporary store.
 */
using System;
using System.IO;
using System.Linq;
using BraneRix.Data.Sqlite;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagement;
using Lorvitor.DataManagement.Network;
using Lorvitor.DataManagementFW.Mapping;
using Lorvitor.LocalSettingsProviders;
using Xunit;

namespace Tests
{
    public class DataStorageTests
    {
        /// <summary>
        /// Each call gives a fresh file name in the temp folder, so tests cannot share a database;
        /// the tests that use it delete the file in finally.
        /// </summary>
        static string TempDb()
        {
            return Path.Combine(Path.GetTempPath(), "dm-" + Guid.NewGuid().ToString("N") + ".ndb");
        }

        [Fact]
        public void Rows_written_to_a_sqlite_file_are_read_back_after_reopening()
        {
            var path = TempDb();
            try
            {
                // This first instance is disposed before the file is measured and opened again, so
                // the second block sees only what reached the file.
                using (var data = DefaultData.Create(path))
                {
                    data.Write(new SettingsValue("General", "Language", "lang", FieldType.Text, "de", false, "anna"));
                    data.Write(new SettingsValue("General", "Zoom", "zoom", FieldType.Double, 1.5, false, "anna"));
                }
                Assert.True(new FileInfo(path).Length > 0);

                using (var data = DefaultData.Create(path))
                {
                    Assert.Equal(2, data.Count<SettingsValue>());
                    // The where clause binds "zoom" to @key and so matches on the key column; the
                    // display name read back is "Zoom".
                    var zoom = data.Filtered<SettingsValue>("key = @key", "zoom").ConvertTo<SettingsValue>().Single();
                    Assert.Equal("Zoom", zoom.Name);
                    // The value was stored with FieldType.Double and must read back as 1.5.
                    Assert.Equal(1.5, zoom.Value);
                    Assert.Empty(data.Filtered<SettingsValue>("key = @key", "none"));
                }
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void Overridable_data_reads_the_local_value_over_the_global_one()
        {
            // Writes through the wrapper itself go to its Local store, as the count of 1 there
            // shows further down.
            using (var data = new OverridableData(DefaultData.CreateInMemory(), DefaultData.CreateInMemory()))
            {
                data.Global.Write(new SettingsValue("General", "Language", "lang", FieldType.Text, "en", false, "admin"));
                data.Global.Write(new SettingsValue("General", "Units", "units", FieldType.Text, "metric", false, "admin"));
                data.Write(new SettingsValue("General", "Language", "lang", FieldType.Text, "de", false, "admin"));

                // All merges both stores: the local "de" hides the global "en" for key lang, and
                // units exists only globally, so two entries result.
                var all = data.All<SettingsValue>().ConvertTo<SettingsValue>();

                Assert.Equal(new[] { "lang=de", "units=metric" }, all.Select(v => v.Key + "=" + v.Value).OrderBy(x => x));
                Assert.Equal(1, data.Local.Count<SettingsValue>());
            }
        }

        [Fact]
        public void Mappings_provider_lists_global_defaults_then_local_mappings()
        {
            using (var local = DefaultData.CreateInMemory())
            using (var global = DefaultData.CreateInMemory())
            {
                // The default mapping is written to the global store before the provider is built.
                // It is listed first and marked IsDefault, while the locally saved one comes
                // second and is not marked.
                MappingsLocalSettingsProvider.SaveMappingsToExternal(global,
                    new[] { new MappingItem("EEG C3-A2", "C3", "EEG", "C3", MappingType.Signal, "uV") { Category = "EDF" } });
                var provider = new MappingsLocalSettingsProvider(local, global);
                var mine = new MappingItem("Pleth", "Pulse wave", "Pleth", "", MappingType.Signal, "") { Category = "EDF" };
                provider.SaveMapping(mine);

                var all = provider.GetMappings().ToArray();

                Assert.Equal(new[] { "EEG C3-A2>EEG:True", "Pleth>Pleth:False" }, all.Select(m => m.SourceType + ">" + m.DestinationType + ":" + m.IsDefault));
                // Saving gives the passed-in item a database id.
                Assert.True(mine.Id > 0);
            }
        }

        [Fact]
        public void Mapping_category_finds_a_users_mapping_before_the_default_and_tracks_removals()
        {
            var categories = new System.Collections.Generic.List<IMappingCategory>();
            // AddCategory returns the existing category for a name it already holds, so the second
            // call must give back the same object.
            var edf = categories.AddCategory("EDF");
            Assert.Same(edf, categories.AddCategory("EDF"));

            edf.AddMapping(new MappingItem(1, "EEG C3-A2", "C3", "EEG", "", MappingType.Signal, "uV") { IsDefault = true });
            // Clearing after the default is added keeps the default out of ToAdd, so only later
            // edits are tracked.
            edf.ClearChangeTracker();
            // The lower-case source name still matches "EEG C3-A2" on lookup, and the user's
            // mapping is found ahead of the default. The category name is stamped onto the new
            // item.
            var mine = edf.AddSignalMapping("eeg c3-a2", "C3 (mine)", "EEG");

            Assert.Same(mine, edf.Find("EEG C3-A2", MappingType.Signal));
            Assert.Null(edf.Find("EEG C3-A2", MappingType.Marker));
            Assert.Equal("EDF", mine.Category);

            // Removing a mapping added since the last clear cancels the pending add, so neither
            // ToAdd nor ToRemove holds it. Removing the older default afterwards records one
            // removal.
            Assert.True(edf.RemoveMapping(mine));
            Assert.Empty(edf.ToAdd);
            Assert.Empty(edf.ToRemove);
            Assert.True(edf.RemoveMapping("EEG C3-A2", MappingType.Signal));
            Assert.Single(edf.ToRemove);
            Assert.Empty(edf.Mappings);
        }

        [Fact]
        public void Audit_log_table_is_exported_as_separated_rows()
        {
            var path = TempDb();
            try
            {
                using (var data = DefaultData.Create(path))
                {
                    // The table is created directly through RunNonQuery, and the audit provider
                    // below reads it over its own connection string.
                    data.RunNonQuery("CREATE TABLE log4net (Date TEXT, Level TEXT, Message TEXT)");
                    data.RunNonQuery("INSERT INTO log4net VALUES ('2026-12-14 10:00', 'INFO', 'Recording opened')");
                }
                // The separator depends on the current culture's list separator (for example a
                // comma or a semicolon), so the expected rows are built with it.
                var sep = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                var audit = new AuditLoggerSettingsProvider("Data Source=" + path);

                Assert.Equal(1, audit.MessageCount());
                Assert.Equal(string.Join(sep, "Date", "Level", "Message"), audit.HeaderRow());
                Assert.Equal(new[] { string.Join(sep, "2026-12-14 10:00", "INFO", "Recording opened") }, audit.TableRows().ToArray());
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void Audit_log_message_holding_the_separator_is_exported_as_one_quoted_field()
        {
            var path = TempDb();
            try
            {
                var sep = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                using (var data = DefaultData.Create(path))
                {
                    data.RunNonQuery("CREATE TABLE log4net (Date TEXT, Level TEXT, Message TEXT)");
                    // The message is bound as a parameter and holds the separator itself.
                    data.RunNonQuery("INSERT INTO log4net VALUES ('2026-12-14 10:00', 'INFO', (@message))", "Recording opened" + sep + " signals checked");
                }

                // Only the field holding the separator is wrapped in double quotes; the other
                // fields stay bare.
                Assert.Equal(new[] { string.Join(sep, "2026-12-14 10:00", "INFO", "\"Recording opened" + sep + " signals checked\"") },
                    new AuditLoggerSettingsProvider("Data Source=" + path).TableRows().ToArray());
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void Bluetooth_pin_comes_from_the_last_four_serial_digits_of_a_lorvitor_only()
        {
            // A pin comes only from the manufacturer "lorvitor" with this serial. Another
            // manufacturer name, or the serial "1234", gives an empty string.
            Assert.Equal("257716", LorvitorDeviceUtilitiesStd.CalculatePin("lorvitor", "LV001234"));
            Assert.Equal("", LorvitorDeviceUtilitiesStd.CalculatePin("Other", "LV001234"));
            Assert.Equal("", LorvitorDeviceUtilitiesStd.CalculatePin("Lorvitor", "1234"));
        }

        [Fact]
        public void Ssdp_search_response_is_parsed_only_from_an_http_200()
        {
            // The LOCATION, ST and CACHE-CONTROL headers fill Location, SearchTarget and
            // CacheControl.
            var response = UPnPSearchResponse.Parse("HTTP/1.1 200 OK\r\nCACHE-CONTROL: max-age=1800\r\nLOCATION: http://10.0.0.7:80/desc.xml\r\nST: upnp:rootdevice\r\nSERVER: Linux UPnP/1.0\r\n\r\n");

            Assert.Equal("http://10.0.0.7:80/desc.xml", response.Location);
            Assert.Equal("upnp:rootdevice", response.SearchTarget);
            Assert.Equal("max-age=1800", response.CacheControl);
            // Any status other than 200 gives null instead of a response.
            Assert.Null(UPnPSearchResponse.Parse("HTTP/1.1 404 Not Found\r\n\r\n"));
        }
    

        [Fact]
        public void A_recording_database_holding_another_recordings_id_is_corrupt()
        {
            // A factory gives each assertion its own fresh store holding the same recording and
            // subject ids.
            Func<IData> stored = () =>
            {
                var data = DefaultData.CreateInMemory();
                var info = new BraneRix.DataEngine.DataProperties("RecordingInfo");
                info.Add("RecordingID", FieldType.String, "rec-1");
                info.Save(data);
                var subject = new BraneRix.DataEngine.DataProperties("SubjectInfo");
                subject.Add("SubjectGuid", FieldType.String, "subj-1");
                subject.Save(data);
                return data;
            };

            // case is ignored
            Assert.False(DatabaseCorruptionUtilities.IsDatabaseCorrupt(stored(), "REC-1", "subj-1"));
            // A differing recording id, or a differing subject id on the next line, is enough to
            // flag the store as corrupt.
            Assert.True(DatabaseCorruptionUtilities.IsDatabaseCorrupt(stored(), "rec-2", "subj-1"));
            Assert.True(DatabaseCorruptionUtilities.IsDatabaseCorrupt(stored(), "rec-1", "subj-2"));
            // no ids stored: not flagged
            Assert.False(DatabaseCorruptionUtilities.IsDatabaseCorrupt(DefaultData.CreateInMemory(), "rec-1", "subj-1"));
        }
    

        [Fact]
        public void An_item_is_looked_for_and_deleted_in_the_temporary_store_alone()
        {
            using (var data = DefaultData.CreateInMemory())
            {
                var value = new SettingsValue("General", "Language", "lang", FieldType.Text, "de", false, "anna");
                data.Write(value);
                // Temporary is a separate store: it does not see the value written to data, and
                // deleting there leaves data's copy in place.
                var temporary = data.Temporary;
                Assert.False(temporary.Contains(value));
                temporary.Write(value);
                temporary.Delete(value);
                Assert.Equal(0, temporary.Count<SettingsValue>());
                Assert.True(data.Contains(value));
            }
        }

        [Fact]
        public void Filter_preferences_give_the_shared_one_over_a_users_of_the_same_name_and_save_only_the_users()
        {
            using (var local = DefaultData.CreateInMemory())
            using (var global = DefaultData.CreateInMemory())
            {
                // This preference is written straight into the global store, so the provider
                // reports it as IsGlobal.
                global.Write(new FilterPreference(0, "EEG", 0.3, 35.0, true));
                var provider = new FilterPreferencesLocalSettingsProvider(local, global);
                var shared = provider.GetFilterPreferences().Single();
                Assert.True(shared.IsGlobal);

                // The list mixes the shared preference with two user ones, one of them named like
                // the shared one apart from case.
                provider.SaveFilterPreferences(new System.Collections.Generic.List<FilterPreference> { shared, new FilterPreference(0, "eeg", 1.0, 70.0, false), new FilterPreference(0, "Mine", 0.5, 15.0, false) }, null);

                // the shared one is not copied
                Assert.Equal(new[] { "eeg", "Mine" }, local.All<FilterPreference>().ConvertTo<FilterPreference>().Select(p => p.Name).OrderBy(n => n));
                // the user's "eeg" is hidden by the shared "EEG"
                Assert.Equal(new[] { "EEG", "Mine" }, provider.GetFilterPreferences().Select(p => p.Name));
            }
        }
    }
}
