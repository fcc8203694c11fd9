/*
 * Tests a DeviceManager built over a SettingsProviderFactory with two in-memory databases, a local
 * one for the user and a global one for shared data, and the factory's workspace layout provider.
 * The manager test seeds the global database, loads types and sensors from both databases, and
 * saves the user's own sensors. It then reloads to check what came back. The layout test uses only
 * a local database. It checks that saving under an existing id replaces the layout and that
 * deleting it leaves none. Each database is disposed at the end of its using block, so nothing
 * carries over between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.Data.Sqlite;
using BraneRix.UI.Core;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;
using Xunit;

namespace Tests
{
    // The DeviceManager over SettingsProviderFactory's providers, and the factory's workspace layouts.
    public class DeviceManagerTests
    {
        [Fact]
        public void DeviceManager_loads_shared_types_and_sensors_and_saves_the_users_own_sensors()
        {
            using (var local = DefaultData.CreateInMemory())
            using (var global = DefaultData.CreateInMemory())
            {
                // Shared data is written straight into the global database through the providers'
                // SaveXToExternal methods, so the manager finds it there on Load.
                RecordingTypeLocalSettingsProvider.SaveRecordingTypesToExternal(global, new[] { new RecordingType { Id = Guid.NewGuid(), Name = "PSG" } });
                SensorsLocalSettingsProvider.SaveSensorsToExternal(global, new List<ISensor> { new Sensor { Name = "Thermistor", Category = "Resp", MainType = "Flow" } });
                // The static SetDatabases gets the same pair the factory is given below.
                DeviceManager.SetDatabases(local, global);
                var factory = new SettingsProviderFactory(local, global, null);
                // An empty plugin array gives the manager no device listeners, so only types and
                // sensors are exercised.
                var manager = new DeviceManager(new IDeviceListenerPlugin[0], factory);
                manager.Load();
                var type = Assert.Single(manager.Types.Items);
                Assert.Equal("PSG", type.Name);
                // The type came from the global database, so it is flagged Global.
                Assert.True(type.Global);

                var mine = manager.Sensors.CreateNew(false);
                mine.Name = "Belt"; mine.Category = "Resp"; mine.MainType = "Thorax";
                manager.Sensors.Add(mine);
                // A second sensor with the same name but another category. After one Belt is
                // removed, the final load shows only Thermistor, so this duplicate does not come
                // back from the databases.
                manager.Sensors.Add(new Sensor { Name = "Belt", Category = "Other" });
                manager.Save();

                var again = new DeviceManager(new IDeviceListenerPlugin[0], factory);
                again.Load();
                // The shared sensor is listed before the user's own sensor.
                Assert.Equal(new[] { "Thermistor", "Belt" }, again.Sensors.FindForCategory("Resp").Select(s => s.Name));
                Assert.Equal("Belt", again.Sensors.FindForType("Thorax").Single().Name);
                Assert.True(again.Sensors.Remove(again.Sensors.Find("Belt")));
                again.Save();
                // Clearing before the reload makes the last assertion read the databases, not what
                // the manager still held in memory.
                again.Clear();
                again.Load();
                Assert.Equal(new[] { "Thermistor" }, again.Sensors.Items.Select(s => s.Name));
            }
        }

        [Fact]
        public void Workspace_layouts_are_saved_replaced_and_deleted_in_the_user_database()
        {
            using (var local = DefaultData.CreateInMemory())
            {
                // The global database and the last argument are null. Layouts go to the local
                // database alone.
                var layouts = new SettingsProviderFactory(local, null, null).WorkspaceLayoutSettingsProvider;
                var id = Guid.NewGuid();
                layouts.SavePerspective(id, "Mine", new Tuple<Guid, string>[0], new byte[] { 1 }, null);
                // Same id as the line before, so this save replaces the first layout: one layout
                // remains, with the new label and the new sheet model bytes.
                layouts.SavePerspective(id, "Mine 2", new Tuple<Guid, string>[0], new byte[] { 2 }, null);
                var layout = Assert.Single(layouts.GetPerspectives());
                Assert.Equal("Mine 2", layout.Label);
                Assert.Equal(new byte[] { 2 }, (byte[])layouts.GetSheetModels(layout));
                layouts.DeletePerspective(id);
                Assert.Empty(layouts.GetPerspectives());
            }
        }
    }
}
