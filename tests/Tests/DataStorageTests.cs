using System;
using System.IO;
using System.Linq;
using BraneRix.Data.Sqlite;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Xunit;

namespace Tests
{
    public class DataStorageTests
    {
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
                using (var data = DefaultData.Create(path))
                {
                    data.Write(new SettingsValue("General", "Language", "lang", FieldType.Text, "de", false, "anna"));
                    data.Write(new SettingsValue("General", "Zoom", "zoom", FieldType.Double, 1.5, false, "anna"));
                }
                Assert.True(new FileInfo(path).Length > 0);

                using (var data = DefaultData.Create(path))
                {
                    Assert.Equal(2, data.Count<SettingsValue>());
                    var zoom = data.Filtered<SettingsValue>("key = @key", "zoom").ConvertTo<SettingsValue>().Single();
                    Assert.Equal("Zoom", zoom.Name);
                    Assert.Equal(1.5, zoom.Value);
                    Assert.Empty(data.Filtered<SettingsValue>("key = @key", "none"));
                }
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void Overridable_data_reads_the_local_value_over_the_global_one()
        {
            using (var data = new OverridableData(DefaultData.CreateInMemory(), DefaultData.CreateInMemory()))
            {
                data.Global.Write(new SettingsValue("General", "Language", "lang", FieldType.Text, "en", false, "admin"));
                data.Global.Write(new SettingsValue("General", "Units", "units", FieldType.Text, "metric", false, "admin"));
                data.Write(new SettingsValue("General", "Language", "lang", FieldType.Text, "de", false, "admin"));

                var all = data.All<SettingsValue>().ConvertTo<SettingsValue>();

                Assert.Equal(new[] { "lang=de", "units=metric" }, all.Select(v => v.Key + "=" + v.Value).OrderBy(x => x));
                Assert.Equal(1, data.Local.Count<SettingsValue>());
            }
        }
    }
}
