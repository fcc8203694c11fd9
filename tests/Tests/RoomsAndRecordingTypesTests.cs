using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls.DeviceManager;
using Lorvitor.ComponentModel;
using Lorvitor.RecordingTypes;
using Lorvitor.Rooms;
using Xunit;

namespace Tests
{
    // The room manager and recording-types dialogs shown (non-modal) under Xvfb with data made here, made directly (their
    // controllers open them modally: RoomAndRecordingTypeControllerTests).
    public class RoomsAndRecordingTypesTests
    {
        private static readonly string ShotFolder = Path.Combine(Path.GetTempPath(), "rooms-recordingtypes-shots");

        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        internal static string Shot(Form form, string name)
        {
            Directory.CreateDirectory(ShotFolder);
            var path = Path.Combine(ShotFolder, name + ".png");
            form.Refresh();
            for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            using (var bmp = new Bitmap(form.Width, form.Height))
            {
                using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                bmp.Save(path, ImageFormat.Png);
            }
            return path;
        }

        private static byte[] DeviceImage(Color color)
        {
            using (var bmp = new Bitmap(32, 32))
            using (var g = Graphics.FromImage(bmp))
            using (var ms = new MemoryStream())
            {
                g.Clear(color);
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        private static Room MakeRoom(string name, params string[] devices)
        {
            var room = new Room { Id = Guid.NewGuid(), Name = name };
            foreach (var d in devices)
                room.Devices.Add(new RoomDevice(new DeviceInformation { Id = Guid.NewGuid().ToString(), Name = d, Image = DeviceImage(Color.SteelBlue) }));
            return room;
        }

        private static Form NewRoomsForm(List<Room> rooms)
        {
            var type = typeof(RoomControl).Assembly.GetType("Lorvitor.Rooms.RoomsForm", true);
            return (Form)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { rooms }, null);
        }

        [Fact]
        public void Room_manager_shows_each_room_with_its_devices()
        {
            var rooms = new List<Room> { MakeRoom("Bedroom 1", "A1 Online", "C1 Access Point"), MakeRoom("Bedroom 2", "T3 Recorder") };
            using (var form = NewRoomsForm(rooms))
            {
                form.Size = new Size(700, 500);
                form.Show();
                Application.DoEvents();
                var roomControls = All(form).OfType<RoomControl>().ToList();
                Assert.Equal(2, roomControls.Count);
                Assert.Contains(All(roomControls[0]).OfType<Label>(), l => l.Text == "Bedroom 1");
                Assert.Equal(new[] { "A1 Online", "C1 Access Point" }, All(roomControls[0]).OfType<DeviceControl>().Select(d => All(d).OfType<Label>().First().Text));
                Assert.Single(All(roomControls[1]).OfType<DeviceControl>());
                Shot(form, "rooms");
                form.Close();
            }
        }

        [Fact]
        public void Room_manager_without_rooms_hides_the_room_list()
        {
            using (var form = NewRoomsForm(new List<Room>()))
            {
                form.Show();
                Application.DoEvents();
                var list = (FlowLayoutPanel)form.GetType().GetField("_roomsFlp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.False(list.Visible);
                Assert.Empty(All(form).OfType<RoomControl>());
                form.Close();
            }
        }

        [Fact]
        public void Recording_types_dialog_lists_each_type_under_its_kind()
        {
            var types = new List<RecordingType>
            {
                new RecordingType { Id = Guid.NewGuid(), Name = "Online PSG", Description = "Full night in the lab", Type = RecordingTypeEnum.Online },
                new RecordingType { Id = Guid.NewGuid(), Name = "Home A1", Description = "Ambulatory with A1", Type = RecordingTypeEnum.A1Ambulatory },
                new RecordingType { Id = Guid.NewGuid(), Name = "Home A1 short", Description = "Two hours", Type = RecordingTypeEnum.A1Ambulatory },
            };
            using (var form = new RecordingTypesForm(types))
            {
                form.Size = new Size(600, 400);
                form.Show();
                Application.DoEvents();
                var list = All(form).OfType<ListView>().Single();
                var items = list.Items.Cast<ListViewItem>().ToDictionary(i => i.Text);
                Assert.Equal(new[] { "Home A1", "Home A1 short", "Online PSG" }, items.Keys.OrderBy(k => k));
                Assert.Equal("Two hours", items["Home A1 short"].SubItems[1].Text);
                Assert.Equal(2, list.Groups.Count);
                Assert.Same(items["Home A1"].Group, items["Home A1 short"].Group);
                Assert.NotSame(items["Home A1"].Group, items["Online PSG"].Group);
                Shot(form, "recordingtypes");
                form.Close();
            }
        }
    }
}
