// Written from its callers. Derived from its only caller
// (ColorButton's drop-down): a palette of colour swatches; clicking one sets SelectedColor and
// raises SelectedColorChanged (setting SelectedColor in code raises nothing: ColorButton's
// DefaultColor relies on that to not repaint).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class OfficeColorPicker1 : FlowLayoutPanel
    {
        private static readonly Color[] Palette =
        {
            Color.Black, Color.White, Color.Gray, Color.DarkGray, Color.Red, Color.DarkRed, Color.Orange, Color.Yellow,
            Color.Green, Color.DarkGreen, Color.Cyan, Color.Blue, Color.DarkBlue, Color.Purple, Color.Magenta, Color.Brown
        };

        private Color _selectedColor;

        public OfficeColorPicker1(Color color)
        {
            _selectedColor = color;
            Width = 8 * 22;
            Height = 2 * 22;
            foreach (var swatch in Palette)
            {
                var button = new Button { BackColor = swatch, Width = 18, Height = 18, Margin = new Padding(2), FlatStyle = FlatStyle.Flat };
                button.Click += (s, e) =>
                {
                    _selectedColor = swatch;
                    SelectedColorChanged?.Invoke(this, EventArgs.Empty);
                };
                Controls.Add(button);
            }
        }

        public event EventHandler SelectedColorChanged;

        public Color SelectedColor
        {
            get { return _selectedColor; }
            set { _selectedColor = value; }
        }
    }
}
