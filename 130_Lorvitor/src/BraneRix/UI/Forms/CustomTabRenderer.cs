/*
 * Customizes the SandDock Office 2003 renderer for this viewer's docking tabs. Every tab shows its
 * text, tab padding is fixed at 1 by 1 pixel, and the document tab strip is 8 pixels shorter than
 * the base size. After the base draws each document tab, a faint white gradient is painted over
 * the top of the tab.
 */
using BraneRix.Viewer.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using TD.SandDock.Rendering;

namespace BraneRix.UI.Forms
{
	class CustomTabRenderer : Office2003Renderer
	{
		protected override TabTextDisplayMode TabTextDisplay
		{
			get
			{
				return TabTextDisplayMode.AllTabs;
			}
		}

		protected override int DocumentTabStripSize
		{
			get
			{
				int size = base.DocumentTabStripSize;
				// Example: a base size of 30 gives a 22-pixel strip.
				return size - 8;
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
			get
			{
				return base.DocumentTabExtra;
			}
		}

		protected override void DrawAutoHideBarBackground(Control container, Control autoHideBar, Graphics graphics, Rectangle bounds)
		{
			base.DrawAutoHideBarBackground(container, autoHideBar, graphics, bounds);
		}

		protected override void DrawDocumentStripTab(Graphics graphics, Rectangle bounds, Rectangle contentBounds, Image image, string text, Font font, Color backColor, Color foreColor, DrawItemState state, bool drawSeparator)
		{
			base.DrawDocumentStripTab(graphics, bounds, contentBounds, image, text, font, backColor, foreColor, state, drawSeparator);

			// The implicit Rectangle to RectangleF conversion lets the brush and the fill use
			// fractional heights.
			RectangleF rect = bounds;

			// Used as the alpha of the gradient's start colour, so WhiteSmoke is drawn at 40 out
			// of 255 opacity and fades to fully transparent.
			int fader = 40;

			// At 90 degrees the gradient runs top to bottom across the full tab bounds.
			using (LinearGradientBrush gradientBrush = new LinearGradientBrush(rect, Color.FromArgb(fader, Color.WhiteSmoke), Color.Transparent, 90.0f))
			{
				// Shapes the blend as a bell curve centred at 40 percent of the brush length,
				// reaching 20 percent of the way to the end colour there.
				gradientBrush.SetSigmaBellShape(.4f, .2f);

				RectangleF blendRect = rect;
				// Only the top 30 percent is filled, for example 6 pixels of a 20-pixel tab, so
				// only the first part of the brush's gradient is visible.
				blendRect.Height *= .3f;

				graphics.FillRectangle(gradientBrush, blendRect);
			}
		}
	}
}
