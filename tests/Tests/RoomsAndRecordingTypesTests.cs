/*
 * Opens the room manager form directly with an empty room list and checks that its room panel is
 * hidden and no room controls exist. Shot saves a screenshot of a shown form into a shared temp
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.Rooms;
using Xunit;

namespace Tests
{
    // The room manager with no room, made directly (its controller opens it modally with the stored rooms:
    // RoomAndRecordingTypeControllerTests).
    public class RoomsAndRecordingTypesTests
    {
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        private static readonly string ShotFolder = Path.Combine(Path.GetTempPath(), "rooms-recordingtypes-shots");

        /// <summary>
        /// Refresh and about 400 ms of event pumping let the form paint before the screen area
        /// under it is copied, so the file shows what is on screen there; returns the path written.
        /// </summary>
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

        [Fact]
        public void Room_manager_without_rooms_hides_the_room_list()
        {
            // RoomsForm is loaded by name and built through Activator with non-public binding
            // flags, so a non-public constructor taking the room list can be used.
            var type = typeof(RoomControl).Assembly.GetType("Lorvitor.Rooms.RoomsForm", true);
            using (var form = (Form)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { new List<Room>() }, null))
            {
                form.Show();
                Application.DoEvents();
                var list = (FlowLayoutPanel)form.GetType().GetField("_roomsFlp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.False(list.Visible);
                Assert.Empty(All(form).OfType<RoomControl>());
                form.Close();
            }
        }
    }
}
