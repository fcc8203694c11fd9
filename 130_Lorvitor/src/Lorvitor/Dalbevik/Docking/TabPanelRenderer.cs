/*
 * Draws docking tabs with GDI+ and computes the rectangles for tab text, image and close button.
 * DrawTab paints one tab, or a linked pair merged into one shape, in layers: a white fill, a
 * translucent background, the border, a top glow, the corner image, images, titles, close buttons,
 * a hover glow and a dotted separator. The text, image and close rectangles come from the
 * Get*Bounds methods, so drawing and those methods stay in step. The only state is the flag that
 * chooses between TextRenderer (GDI) and Graphics.DrawString (GDI+) for titles.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Docking.ExtensionMethods;
using Lorvitor.CommonStyles;

namespace Lorvitor.Dalbevik.Docking
{
	public class TabPanelRenderer
	{
		/// <summary>
		/// Defaults to true, so titles go through TextRenderer unless a caller turns it off.
		/// </summary>
		private bool _gdiTextDrawing = true;

		/// <summary>Denotes if the renderer should draw text using GDI+ or GDI.</summary>
		/// <remarks>GDI text drawing produces nicer rendered text but the Glyphs may differ from the ones rendered by GDI+.</remarks>
		public bool UseGdiTextDrawing
		{
			get { return _gdiTextDrawing; }
			set { _gdiTextDrawing = value; }
		}

		/// <summary>
		/// Draws one tab, or a tab and its LinkedTab as one outline over the union of their bounds.
		/// `hitTest` says which part is under the cursor, and `hitTestIsForLink` says whether that
		/// part belongs to the linked tab rather than `tab`.
		/// </summary>
		public void DrawTab(Graphics canvas, DockingTab tab, bool active, TabHitTest hitTest, bool hitTestIsForLink, Font font)
		{
			// True when the linked partner is the manager's active tab; it raises the shared shape
			// and colours the partner's text and close button as active.
			bool groupActive = tab.LinkedTab != null && tab.Manager.ActiveTab == tab.LinkedTab;

			var colors = tab.Colors;
			// This colour is later drawn at alpha 210 over a white fill, so the tab looks the same
			// on any backdrop.
			var brightBg = colors.BackgroundSouth.Lighten(1.4f);

			canvas.SmoothingMode = SmoothingMode.AntiAlias;
			var bounds = tab.Bounds;
			if (tab.LinkedTab != null)
			{
				bounds = Rectangle.Union(bounds, tab.LinkedTab.Bounds); //we are bound to draw content of right tab (else intersects with right tabs!)
			}
			// An empty union draws nothing, and no paths are created.
			if (bounds.Width <= 0 || bounds.Height <= 0)
			{
				return;
			}

			// An active tab, or the group of an active partner, grows one pixel upward with its
			// bottom kept: Y=5, H=24 becomes Y=4, H=25.
			if (active || groupActive)
			{
				bounds.Y -= 1;
				bounds.Height += 1;
			}
			var outline = new GraphicsPath();
			var innerOutline = new GraphicsPath();
			var innerBounds = bounds;
			// The outline shrunk by one pixel on every side is used as a clip, so the glows never
			// paint over the border line.
			innerBounds.Inflate(-1, -1);
			CreateTabOutline(outline, bounds);
			CreateTabOutline(innerOutline, innerBounds);
			// An 8x9 box at the top right, 14 px in from the right edge: Right=200 gives X 186 to
			// 194.
			var closeImageBounds = new Rectangle(bounds.Right - 14, bounds.Y, 8, 9);

			//draw white background undearneath tab to make it transparent
			canvas.FillPath(Brushes.White, outline);

			//draw background
			using (var backgroundBrush = new SolidBrush(Color.FromArgb(210, brightBg)))
			{
				canvas.FillPath(backgroundBrush, outline);
			}

			if (tab.DrawCornerClip)
			{
				// The border is kept out of the corner box; SetClip at the glow step replaces this
				// clip, so the exclusion affects the border only.
				canvas.ExcludeClip(closeImageBounds);
			}

			//draw border
			using (var borderPen = new Pen(colors.BorderColor))
			{
				canvas.DrawPath(borderPen, outline);
			}

			//draw inner border glow
			using (
				var innerBorderBrush = new LinearGradientBrush(bounds, Color.FromArgb(30, Color.WhiteSmoke), Color.Transparent, 90f))
			{
				// The vertical gradient runs from faint WhiteSmoke to transparent, shaped as a
				// bell that peaks 40% of the way along.
				innerBorderBrush.SetSigmaBellShape(0.4f, 0.2f);
				var fillBounds = (RectangleF)bounds;
				// Only the top 40% of the tab gets the glow, one pixel below the edge: height 24
				// gives a band 9.6 px tall.
				fillBounds.Height *= 0.4f;
				fillBounds.Y += 1;
				canvas.SetClip(innerOutline);
				canvas.FillRectangle(innerBorderBrush, fillBounds);
				canvas.ResetClip();
			}

			if (tab.DrawCornerClip)
			{
				// Drawn after the glow, so the corner image sits on top of it.
				canvas.DrawImage(Lorvitor.CommonImages.Images.Clipped_Corner, closeImageBounds.X, closeImageBounds.Y, closeImageBounds.Width, closeImageBounds.Height);
			}
			// small tabs do not contain images
			if (bounds.Width > 50)
			{
				// draw image
				DrawTabImage(canvas, tab, active);

				if (tab.LinkedTab != null)
				{
					DrawTabImage(canvas, tab.LinkedTab, active);
				}
			}

			// DrawTabText skips any title whose text rectangle is 40 px wide or less.
			DrawTabText(canvas, tab, active, font);

			if (tab.LinkedTab != null)
			{
				DrawTabText(canvas, tab.LinkedTab, groupActive, font);
			}

			if (tab.CanClose)
			{
				// The close-button hover goes to `tab` when `hitTestIsForLink` is false, and to
				// the linked tab when it is true.
				DrawTabCloseButton(canvas, tab, active, hitTest == TabHitTest.CloseButton && !hitTestIsForLink);
				if (tab.LinkedTab != null)
				{
					DrawTabCloseButton(canvas, tab.LinkedTab, groupActive, hitTest == TabHitTest.CloseButton && hitTestIsForLink);
				}
			}
			// draw glowing bottom
			if (hitTest == TabHitTest.Content || hitTest == TabHitTest.Image || hitTest == TabHitTest.CloseButton)
			{
				// The hover glow is gated on `active` alone, even when the hit is on the linked
				// tab.
				if (!active)
				{
					// The lower half of the hovered tab: Top=0, Height=24 gives rows 12 to 24.
					var overBounds = Rectangle.FromLTRB(
						tab.Bounds.Left,
						tab.Bounds.Top + (int)(tab.Bounds.Height * 0.5f),
						tab.Bounds.Right,
						tab.Bounds.Bottom);
					if (hitTestIsForLink)
					{
						overBounds = Rectangle.FromLTRB(
							tab.LinkedTab.Bounds.Left,
							tab.LinkedTab.Bounds.Top + (int)(tab.LinkedTab.Bounds.Height * 0.5f),
							tab.LinkedTab.Bounds.Right,
							tab.LinkedTab.Bounds.Bottom);
					}
					// The clip was reset above, so this intersection equals the inner outline and
					// keeps the glow inside the tab.
					canvas.SetClip(innerOutline, CombineMode.Intersect);

					//draw radial back on bottom
					var glowColor = colors.Glow;
					using (var path = CreateBottomRadialPath(overBounds))
					{
						using (var brush = new PathGradientBrush(path))
						{
							var pathBounds = path.GetBounds();
							brush.CenterPoint = new PointF(
								(pathBounds.Left + pathBounds.Right) / 2,
								(pathBounds.Top + pathBounds.Bottom) / 2);
							// The glow fades from alpha 80 at the ellipse centre to 0 at its rim.
							brush.CenterColor = Color.FromArgb(80, glowColor);
							brush.SurroundColors = new Color[] {Color.FromArgb(0, glowColor)};
							canvas.FillPath(brush, path);
						}
					}
					canvas.ResetClip();
				}
			}
			innerOutline.Dispose();
			outline.Dispose();

			//draw outer borders for tabs in linked group
			if (tab.LinkedTab != null)
			{
				using (var borderPen = new Pen(Color.FromArgb(100, 110, 110, 110), 2))
				{
					borderPen.DashStyle = DashStyle.Dot;
					// The dotted divider sits at the middle of the combined bounds; it is vertical
					// for VerticalSplit, and otherwise slants from 3 px right of centre at the top
					// to 7 px left of it at the bottom.
					if (tab.VerticalSplit)
					{
						canvas.DrawLine(borderPen, bounds.X + bounds.Width / 2, bounds.Y + 3, bounds.X + bounds.Width / 2, bounds.Bottom - 2);
					}
					else
					{
						canvas.DrawLine(borderPen, bounds.X + bounds.Width / 2 + 3, bounds.Y + 3, bounds.X + bounds.Width / 2 - 7, bounds.Bottom - 2);
					}
				}
			}
		}

		/// <summary>
		/// Draws the tab image one pixel right of GetTabImageBounds; nothing is drawn without an
		/// image.
		/// </summary>
		public void DrawTabImage(Graphics canvas, DockingTab tab, bool active)
		{
			if (tab.TabImage != null)
			{
				var bounds = GetTabImageBounds(tab);
				canvas.DrawImage(tab.TabImage, bounds.X + 1, bounds.Y, bounds.Width, bounds.Height);
			}
		}

		/// <summary>
		/// Draws the close mark as two 2 px diagonals across the 7x7 close bounds. The mark is dark
		/// grey on an active tab and blue-grey otherwise; when hovered it turns white over a light
		/// red circle 4 px larger on each side, matching GetTabCloseHitBounds.
		/// </summary>
		private void DrawTabCloseButton(Graphics canvas, DockingTab tab, bool active, bool isOverClose)
		{
			var closeBounds = GetTabCloseBounds(tab);
			var closeColor = Color.FromArgb(86, 86, 86);
			if (!active)
			{
				closeColor = Color.FromArgb(135, 147, 159);
			}

			if (isOverClose)
			{
				closeColor = Color.White;
				using (Brush overBrush = new SolidBrush(Color.FromArgb(241, 156, 146)))
				{
					var bigger = closeBounds;
					bigger.Inflate(4, 4);
					canvas.FillEllipse(overBrush, bigger);

					using (var borderPen = new Pen(Color.FromArgb(209, 106, 94)))
					{
						canvas.DrawEllipse(borderPen,bigger);
					}
				}
			}

			using (var closePen = new Pen(closeColor, 2))
			{
				canvas.DrawLine(closePen, closeBounds.X, closeBounds.Y, closeBounds.Right, closeBounds.Bottom);
				canvas.DrawLine(closePen, closeBounds.Right, closeBounds.Y, closeBounds.Left, closeBounds.Bottom);
			}
		}

		private void DrawTabText(Graphics canvas, DockingTab tab, bool active, Font font)
		{
			var textBounds = GetTabTextBounds(tab);
			if (textBounds.Width > 40)
			{
				var colors = tab.Colors;
				var textColor = colors.ActiveTextColor;
				// A set TextColor overrides ActiveTextColor.
				if (colors.TextColor != null)
				{
					textColor = colors.TextColor.Value;
				}

				if (_gdiTextDrawing)
				{
					var flags = TextFormatFlags.EndEllipsis |
						TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;
					// Moves the text one pixel down, undoing the one-pixel lift in
					// GetTabTextBounds for the GDI path only.
					textBounds.Y += 1;
					TextRenderer.DrawText(canvas, tab.Title, font, textBounds, textColor, Color.Transparent, flags);
				}
				else
				{
					using (var textBrush = new SolidBrush(textColor))
					{
						var format = new StringFormat(StringFormat.GenericTypographic);
						format.Alignment = StringAlignment.Near;
						format.LineAlignment = StringAlignment.Center;
						canvas.DrawString(tab.Title, font, textBrush, textBounds, format);
					}
				}
			}
		}

		/// <summary>
		/// Starts from the tab bounds and trims for padding, the image and the close button. For
		/// X=0, W=200 with an image and close button: after padding X=12, W=180; after the image
		/// X=28, W=168. The close button sits 21 px from the right edge, so W=147; then W=137, Y-1,
		/// X=30. Narrow tabs can come out negative, which DrawTabText treats as too small.
		/// </summary>
		public Rectangle GetTabTextBounds(DockingTab tab)
		{
			var bounds = tab.Bounds;
			var closeButtonBounds = GetTabCloseBounds(tab);
			bounds.X += 12;
			bounds.Width -= 12 + 8; // separation from the right side of the panel
			if (tab.TabImage != null)
			{
				bounds.X += 16;
				bounds.Width -= 12;
			}
			if (tab.CanClose)
			{
				bounds.Width = bounds.Width - (tab.Bounds.Right - closeButtonBounds.Left);
			}
			bounds.Width -= 10;
			bounds.Y -= 1;
			bounds.X += 2;

			return bounds;
		}

		public Rectangle GetTabImageBounds(DockingTab tab)
		{
			var bounds = tab.Bounds;
			bounds.X += 9;
			// A 16x16 box, 9 px in from the left and centred vertically: Y=0, Height=24 gives Y=4.
			bounds.Y = tab.Bounds.Y + tab.Bounds.Height / 2 - 8;
			bounds.Size = new Size(16, 16);
			return bounds;
		}

		public Rectangle GetTabCloseHitBounds(DockingTab tab)
		{
			var bounds = GetTabCloseBounds(tab);
			// A 7x7 close box becomes 15x15 for hit testing.
			bounds.Inflate(4, 4);
			return bounds;
		}

		public Rectangle GetTabCloseBounds(DockingTab tab)
		{
			var bounds = tab.Bounds;
			var out_ = bounds;
			out_.X = out_.Right - 21;
			out_.Width = 7;
			out_.Height = 7;
			// A 7x7 box 21 px left of the right edge, its top 4 px above mid-height: Height 24
			// gives Y+8.
			out_.Y = bounds.Y + bounds.Height / 2 - +4;
			return out_;
		}

		/// <summary>
		/// Builds an open figure: a cardinal curve rising from the bottom left, a straight top
		/// edge, and a mirrored curve down to the bottom right. FillPath closes it implicitly, and
		/// DrawPath leaves the bottom edge undrawn. For height 24: curve1=13, curve2=3, curve3=4,
		/// curve4=6, so each slope spans 13 px.
		/// </summary>
		public void CreateTabOutline(GraphicsPath path, Rectangle tabBounds)
		{
			var curve1 = (int)Math.Floor((tabBounds.Height * 2) / 3.5);
			var curve2 = (int)Math.Floor((float)tabBounds.Height / 8);
			var curve3 = (int)Math.Floor((float)tabBounds.Height / 6);
			var curve4 = (int)Math.Floor((float)tabBounds.Height / 4);
			path.AddCurve(new[]
			{
				new Point(tabBounds.X, tabBounds.Bottom),
				new Point(tabBounds.X + curve3, tabBounds.Bottom - curve2),
				new Point(tabBounds.X + curve1 - curve4, tabBounds.Y + curve2),
				new Point(tabBounds.X + curve1, tabBounds.Y)
			});
			path.AddLine(tabBounds.X + curve1, tabBounds.Y, tabBounds.Right - curve1, tabBounds.Y);
			path.AddCurve(new[]
			{
				new Point(tabBounds.Right - curve1, tabBounds.Y),
				new Point(tabBounds.Right - curve1 + curve4, tabBounds.Y + curve2),
				new Point(tabBounds.Right - curve3, tabBounds.Bottom - curve2),
				new Point(tabBounds.Right, tabBounds.Bottom)
			});
		}

		public int DefaultTabWidth
		{
			get { return 200; }
		}

		public int TabOverlap
		{
			get { return -10; }
		}

		public int GroupOffset
		{
			get { return 15; }
		}

		public void DrawTabPanelBackground(System.Drawing.Graphics canvas)
		{
			canvas.Clear(Color.White);
		}

		/// <summary>
		/// Turns a rectangle into an ellipse centred horizontally on it and vertically on its
		/// bottom edge. For (0,12,100,12): X=-35, Y=10.2, W=170, H=27.6, giving centre (50,24), so
		/// the glow peaks at the tab's bottom edge.
		/// </summary>
		private static GraphicsPath CreateBottomRadialPath(Rectangle rectangle)
		{
			var path = new GraphicsPath();
			var expanded = (RectangleF)rectangle;
			expanded.X = expanded.X - (expanded.Width * 0.35f);
			expanded.Y = expanded.Y - (expanded.Height * 0.15f);
			expanded.Width = expanded.Width * 1.7f;
			expanded.Height = expanded.Height * 2.3f;
			path.AddEllipse(expanded);
			path.CloseFigure();
			return path;
		}
	}
}
