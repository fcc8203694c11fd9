// Written from its caller, the overview container: a menu item whose drop-down holds
// the colour palette (OfficeColorPicker1, as ColorButton hosts it); a click on a swatch sets SelectedColor and raises
// ColorSelected.
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.SignalSheets.Controls
{
    public class ToolStripColorPicker1 : ToolStripMenuItem
    {
        private readonly OfficeColorPicker1 _picker = new OfficeColorPicker1(Color.Black);

        public ToolStripColorPicker1()
        {
            DropDownItems.Add(new ToolStripControlHost(new UserControl { Controls = { _picker }, Size = _picker.Size }));
            _picker.SelectedColorChanged += (sender, e) => ColorSelected?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ColorSelected;

        public Color SelectedColor => _picker.SelectedColor;
    }
}
