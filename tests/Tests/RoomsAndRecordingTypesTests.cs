using System;
using System.Collections.Generic;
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

        [Fact]
        public void Room_manager_without_rooms_hides_the_room_list()
        {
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
