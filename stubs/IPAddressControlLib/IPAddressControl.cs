// Stand-in for IPAddressControlLib.IPAddressControl (an IPv4 entry control of four fields). Here one
// text box holds the dotted address; only the members LAN connection controls call.
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : ContainerControl
    {
        private readonly TextBox _box = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None };

        public IPAddressControl()
        {
            Controls.Add(_box);
            _box.TextChanged += (s, e) => OnTextChanged(e);
            Size = new Size(120, 20);
        }

        [DefaultValue(false)] public bool AllowInternalTab { get; set; }
        [DefaultValue(true)] public bool AutoHeight { get; set; } = true;
        [DefaultValue(BorderStyle.Fixed3D)] public BorderStyle BorderStyle { get { return _box.BorderStyle; } set { _box.BorderStyle = value; } }
        [DefaultValue(false)] public bool ReadOnly { get { return _box.ReadOnly; } set { _box.ReadOnly = value; } }

        public override string Text { get { return _box.Text; } set { _box.Text = value; } }

        /// <summary>True while any of the four fields is empty.</summary>
        [Browsable(false)]
        public bool AnyBlank
        {
            get
            {
                string[] fields = _box.Text.Split('.');
                if (fields.Length != 4) return true;
                foreach (string f in fields) if (f.Trim().Length == 0) return true;
                return false;
            }
        }

        /// <summary>True while all four fields are empty.</summary>
        [Browsable(false)]
        public bool Blank => _box.Text.Replace(".", "").Trim().Length == 0;

        /// <summary>The address entered; blank fields count as 0, as in the real control.</summary>
        [Browsable(false)]
        public IPAddress IPAddress
        {
            get
            {
                string[] fields = _box.Text.Split('.');
                var bytes = new byte[4];
                for (int i = 0; i < 4 && i < fields.Length; i++) byte.TryParse(fields[i].Trim(), out bytes[i]);
                return new IPAddress(bytes);
            }
            set { _box.Text = value == null ? string.Empty : value.ToString(); }
        }
    }
}
