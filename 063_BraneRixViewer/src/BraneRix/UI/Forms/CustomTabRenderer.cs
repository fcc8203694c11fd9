/*
 * A SandDock Office 2003 style renderer that draws tab text on every tab, trims the document tab
 * strip height and uses 1x1 tab control padding. After the base class draws a document tab, a
 * faint white glaze is painted over the tab's upper part. The auto-hide bar background and the
 * document tab extra width are passed through to the base class unchanged.
 */
namespace BraneRix.UI.Forms
{
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;
  using TD.SandDock;
  using TD.SandDock.Rendering;

  class CustomTabRenderer : Office2003Renderer
  {
      protected override TabTextDisplayMode TabTextDisplay
      {
          get { return TabTextDisplayMode.AllTabs; }
      }

      protected override int DocumentTabStripSize 
        { 
            get {
                var pad = base.DocumentTabStripSize;
                // The strip is always 8 pixels shorter than the base size: for example, a base of
                // 24 gives 16.
                return (pad - 8);
            } 
        }

      public override Size TabControlPadding
      {
          get
          {
              return new Size(1, 1);
          }
      }

      protected override int DocumentTabExtra 
      { 
      get { 
          return base.DocumentTabExtra;
      } 
  }

      protected override void DrawAutoHideBarBackground(Control container, Control autoHideBar,
          Graphics graphics, Rectangle bounds)
      {
          base.DrawAutoHideBarBackground(container, autoHideBar, graphics, bounds);
      }

      protected override void DrawDocumentStripTab(Graphics graphics, Rectangle bounds,
          Rectangle contentBounds, Image image, string text, Font font, Color backColor, Color foreColor,
          DrawItemState state, bool drawSeparator)
      {
          base.DrawDocumentStripTab(graphics, bounds, contentBounds, image, text, font, backColor, foreColor, state, drawSeparator);

          RectangleF rect = bounds;

          int alpha = 40;
          Color color = Color.FromArgb(alpha, Color.WhiteSmoke);

          // The 90 degree angle makes the gradient run downward, from WhiteSmoke at alpha 40 to
          // fully transparent, across the whole tab height.
          using (LinearGradientBrush brsh = new LinearGradientBrush(rect,
            color, Color.Transparent,
            90))
          {
              // This gives a bell-shaped blend that peaks 40% of the way down the brush at a blend
              // factor of 0.2 toward transparent.
              brsh.SetSigmaBellShape(0.4f, 0.2f);

              RectangleF r = rect;
              // Only the top 30% is filled. On a 20-pixel tab that is a 6-pixel band, which ends
              // above the blend's peak at 8 pixels.
              r.Height *= 0.3f;

              graphics.FillRectangle(brsh, r);
          }
      }
    }
}
