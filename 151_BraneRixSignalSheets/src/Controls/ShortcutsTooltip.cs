/*
 * A user control that shows one label of text, set and read through InfoText, inside a one-pixel
 * cornflower-blue outline.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Controls
{
  [DesignTimeVisible(false)]
  public partial class ShortcutsTooltip : UserControl
  {
    public ShortcutsTooltip()
    {
      InitializeComponent();
    }

    public string InfoText
    {
      get
      {
        return label1.Text;
      }
      set
      {
        label1.Text = value;
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      Rectangle rect = ClientRectangle;
      // Shrinking by one pixel keeps the outline's right and bottom edges inside the client area.
      rect.Width -= 1;
      rect.Height -= 1;
      e.Graphics.DrawRectangle(Pens.CornflowerBlue, rect);
      base.OnPaint(e);
    }
  }
}
