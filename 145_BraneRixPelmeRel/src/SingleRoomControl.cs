// Written from its caller: OnlineStartPageControl shows the one room of a
// single-room setup with it (its name; a double click starts the online recording).
using System.Windows.Forms;

namespace BraneRix.PelmeRel
{
    public class SingleRoomControl : UserControl
    {
        private readonly Label _roomNameLabel = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };

        public SingleRoomControl()
        {
            Dock = DockStyle.Fill;
            Controls.Add(_roomNameLabel);
            _roomNameLabel.DoubleClick += (s, e) => OnDoubleClick(e);
        }

        public string RoomName
        {
            get { return _roomNameLabel.Text; }
            set { _roomNameLabel.Text = value; }
        }
    }
}
