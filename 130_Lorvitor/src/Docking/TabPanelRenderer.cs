/*
 * Paints docking tabs with GDI+. Each tab, or a tab merged with its linked tab, gets a tapered
 * outline, a white-backed translucent fill, a border, a top highlight, an optional clipped-corner
 * image, an icon, a title, a close cross, a hover glow and a dotted line marking the link. DrawTab
 * drives the private helpers, and these place their elements through the public Get…Bounds
 * methods, so anything measuring with those methods matches what is painted. The only mutable
 * state is the flag choosing between TextRenderer and Graphics.DrawString for titles.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using BraneRix.Viewer.Properties;
using System.Drawing.Text;
using System.Windows.Forms;
using Docking.ExtensionMethods;
using System.Linq;

namespace Docking
{
    public class TabPanelRenderer
    {
        /// <summary>
        /// hitTest names the part under the pointer, and hitTestIsForLink says whether that part
        /// belongs to the linked tab rather than to this one; active refers to this tab, and the
        /// link's own active state is worked out below.
        /// </summary>
        public void DrawTab(Graphics canvas, DockingTab tab, bool active, TabHitTest hitTest, bool hitTestIsForLink, Font font)
        {
            bool linkedTabIsActive = tab.LinkedTab != null && tab.Manager.ActiveTab == tab.LinkedTab;
            DockingTabColors colors = tab.Colors;
            Color effectiveBackgroundColorDark = colors.BackgroundSouth.Lighten(1.4f);

            canvas.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle bounds = tab.Bounds;
            if (tab.LinkedTab != null)
            {
                // A linked pair is painted as one shape, e.g. tab 0..100 and link 100..200 give a
                // single outline spanning 0..200.
                bounds = Rectangle.Union(bounds, tab.LinkedTab.Bounds);
            }

            // A zero-sized tab draws nothing and never allocates the paths.
            if (bounds.Width > 0 && bounds.Height > 0)
            {
                if (active || linkedTabIsActive)
                {
                    // The active tab is raised one pixel while its bottom edge stays put, because
                    // the height grows by the same amount.
                    bounds.Y -= 1;
                    bounds.Height += 1;
                }

                GraphicsPath outlinePath = new GraphicsPath();
                GraphicsPath highlightPath = new GraphicsPath();

                Rectangle highlightBounds = bounds;
                // The highlight outline is inset one pixel so the gloss stays inside the border
                // stroke.
                highlightBounds.Inflate(-1, -1);

                CreateTabOutline(outlinePath, bounds);
                CreateTabOutline(highlightPath, highlightBounds);

                // With Right = 200 the corner image box spans x 186..194 and is 9 pixels tall at
                // the top edge.
                Rectangle cornerBounds = new Rectangle(bounds.Right - 14, bounds.Y, 8, 9);

                // Painting white first makes the alpha-210 fill look the same whatever was on the
                // canvas beneath.
                canvas.FillPath(Brushes.White, outlinePath);

                using (Brush topBrush = new SolidBrush(Color.FromArgb(210, effectiveBackgroundColorDark)))
                {
                    canvas.FillPath(topBrush, outlinePath);
                }

                if (tab.DrawCornerClip)
                {
                    // The exclusion only keeps the border out of the corner box;
                    // SetClip(highlightPath) further down replaces the clip, and the corner image
                    // is drawn after the clip is reset.
                    canvas.ExcludeClip(cornerBounds);
                }

                using (Pen pen = new Pen(colors.BorderColor))
                {
                    canvas.DrawPath(pen, outlinePath);
                }

                {
                    // Highlight backer
                    {
                        // Highlight fill
                        using (LinearGradientBrush linearBrush = new LinearGradientBrush(bounds, Color.FromArgb(30, Color.WhiteSmoke), Color.Transparent, 90))
                        {
                            linearBrush.SetSigmaBellShape(.4f, .2f);
                            RectangleF highlightTopBounds = bounds;
                            // The gloss covers the top 40% of the tab, one pixel down, and is
                            // clipped to the inset outline.
                            highlightTopBounds.Height *= .4f;
                            highlightTopBounds.Y += 1;

                            canvas.SetClip(highlightPath);
                            canvas.FillRectangle(linearBrush, highlightTopBounds);
                            canvas.ResetClip();
                        }
                    }

                    // Tab corner
                    if (tab.DrawCornerClip)
                    {
                        canvas.DrawImage(Resources.clippedCorner, cornerBounds.X, cornerBounds.Y, cornerBounds.Width, cornerBounds.Height);
                    }

                    // Icons are drawn only when the merged shape is wider than 50 pixels;
                    // DrawTabText applies its own 40-pixel test to the text area.
                    if (bounds.Width > 50)
                    {
                        DrawTabImage(canvas, tab, active);

                        if (tab.LinkedTab != null)
                        {
                            DrawTabImage(canvas, tab.LinkedTab, active);
                        }
                    }

                    DrawTabText(canvas, tab, active, font);

                    if (tab.LinkedTab != null)
                    {
                        DrawTabText(canvas, tab.LinkedTab, linkedTabIsActive, font);
                    }

                    // Draw close button
                    if (tab.CanClose)
                    {
                        // The hover look on a close button goes only to the tab that
                        // hitTestIsForLink points at.
                        DrawTabCloseButton(canvas, tab, active, (hitTest == TabHitTest.CloseButton && hitTestIsForLink == false));

                        if (tab.LinkedTab != null)
                        {
                            DrawTabCloseButton(canvas, tab.LinkedTab, linkedTabIsActive, (hitTest == TabHitTest.CloseButton && hitTestIsForLink));
                        }
                    }

                    // The glow appears only on an inactive tab under the pointer and covers the
                    // lower half of the hovered tab, e.g. Top 0, Height 24 gives a zone from y 12
                    // to 24.
                    if (hitTest == TabHitTest.Content || hitTest == TabHitTest.Image || hitTest == TabHitTest.CloseButton)
                    {
                        if (active == false)
                        {
                            Rectangle radialZoneSource = tab.Bounds;

                            Rectangle radialZone = Rectangle.FromLTRB(radialZoneSource.Left, tab.Bounds.Top + (int)(tab.Bounds.Height * .5f), tab.Bounds.Right, tab.Bounds.Bottom);

                            if (hitTestIsForLink)
                            {
                                Rectangle radialZoneSourceLink = tab.LinkedTab.Bounds;
                                radialZone = Rectangle.FromLTRB(radialZoneSourceLink.Left, tab.LinkedTab.Bounds.Top + (int)(tab.LinkedTab.Bounds.Height * .5f), tab.LinkedTab.Bounds.Right, tab.LinkedTab.Bounds.Bottom);
                            }

                            // The clip is unbounded after the earlier ResetClip, so intersecting
                            // leaves exactly the inset outline as the clip.
                            canvas.SetClip(highlightPath, CombineMode.Intersect);

                            Color glowColor = colors.Glow;
                            using (GraphicsPath path = CreateBottomRadialPath(radialZone))
                            using (PathGradientBrush brush = new PathGradientBrush(path))
                            {
                                RectangleF bounds1 = path.GetBounds();
                                brush.CenterPoint = new PointF((bounds1.Left + bounds1.Right) / 2,
                                                              (bounds1.Top + bounds1.Bottom) / 2);
                                brush.CenterColor = Color.FromArgb(80, glowColor);
                                // The glow fades from alpha 80 at the path centre to fully
                                // transparent at its edge.
                                brush.SurroundColors = new[] { Color.FromArgb(0, glowColor) };

                                canvas.FillPath(brush, path);
                            }

                            canvas.ResetClip();
                        }
                    }

                    // The paths are freed by hand here; the link line below uses only the bounds
                    // rectangle.
                    highlightPath.Dispose();
                    outlinePath.Dispose();

                    // Zip tie
                    if (tab.LinkedTab != null)
                    {
                        using (Pen pen = new Pen(Color.FromArgb(100, 110, 110, 110), 2))
                        {
                            pen.DashStyle = DashStyle.Dot;

                            // A right-side link draws a vertical dotted line at the middle of the
                            // merged shape; otherwise the line slants from 3 pixels right of
                            // centre at the top to 7 pixels left of it at the bottom.
                            if (tab.RightSideLink)
                            {
                                canvas.DrawLine(pen, bounds.X + bounds.Width / 2, bounds.Y + 3, bounds.X + bounds.Width / 2, bounds.Bottom - 2);
                            }
                            else
                            {
                                canvas.DrawLine(pen, bounds.X + bounds.Width / 2 + 3, bounds.Y + 3, bounds.X + bounds.Width / 2 - 7, bounds.Bottom - 2);
                            }
                        }
                    }
                }
            }
        }

        public void DrawTabImage(Graphics canvas, DockingTab tab, bool active)
        {
            if (tab.TabImage != null)
            {
                Rectangle imageBounds = GetTabImageBounds(tab);
                canvas.DrawImage(tab.TabImage, imageBounds.X + 1, imageBounds.Y, imageBounds.Width, imageBounds.Height);
            }
        }

        /// <summary>
        /// The cross is dark grey on an active tab and blue-grey on an inactive one; under the
        /// pointer it turns white over a salmon disc that is 4 pixels larger on each side and has a
        /// darker rim.
        /// </summary>
        private void DrawTabCloseButton(Graphics canvas, DockingTab tab, bool active, bool isOverClose)
        {
            Rectangle bounds = GetTabCloseBounds(tab);
            Color color = Color.FromArgb(86, 86, 86);

            if (!active)
            {
                color = Color.FromArgb(135, 147, 159);
            }

            if (isOverClose)
            {
                color = Color.White;
                using (Brush brush = new SolidBrush(Color.FromArgb(241, 156, 146)))
                {
                    Rectangle glowBounds = bounds;
                    glowBounds.Inflate(4, 4);
                    canvas.FillEllipse(brush, glowBounds);

                    using (Pen pen = new Pen(Color.FromArgb(209, 106, 94)))
                    {
                        canvas.DrawEllipse(pen, glowBounds);
                    }
                }
            }
    
            using (Pen pen = new Pen(color, 2))
            {
                canvas.DrawLine(pen, bounds.X, bounds.Y, bounds.Right, bounds.Bottom);
                canvas.DrawLine(pen, bounds.Right, bounds.Y, bounds.Left, bounds.Bottom);
            }
        }

        /// <summary>
        /// The title is skipped when its area is 40 pixels wide or less; a set TextColor overrides
        /// ActiveTextColor.
        /// </summary>
        private void DrawTabText(Graphics canvas, DockingTab tab, bool active, Font font)
        {
            Rectangle bounds = GetTabTextBounds(tab);
            if (bounds.Width > 40)
            {
                DockingTabColors colors = tab.Colors;
                Color activeTextColor = colors.ActiveTextColor;

                if (colors.TextColor != null)
                {
                    activeTextColor = colors.TextColor.Value;
                }

                if(_gdiTextDrawing)
                {
                    TextFormatFlags textFlags = (TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
                    // The TextRenderer path moves the text down one pixel and keeps it to one
                    // vertically centred line, ending in an ellipsis when it doesn't fit.
                    bounds.Y += 1;
                    TextRenderer.DrawText(canvas, tab.Title, font, bounds, activeTextColor, Color.Transparent, textFlags);
                } 
                else 
                {
                    using(Brush textBrush = new SolidBrush(activeTextColor))
                    {
                        var textFormat = new StringFormat(StringFormat.GenericTypographic);
                        textFormat.Alignment = StringAlignment.Near;
                        textFormat.LineAlignment = StringAlignment.Center;

                        canvas.DrawString(tab.Title, font, textBrush, bounds, textFormat);
                    }
                }
            }
        }

        /// <summary>
        /// For bounds (0, 0, 200, 24) with an icon and a close button: X becomes 12, then 28, then
        /// 30; Width becomes 180, then 159 after removing the 21 pixels right of the cross's left
        /// edge, then 149. The text therefore ends at 179, exactly where the cross begins. Without
        /// an icon, X ends at 14.
        /// </summary>
        public Rectangle GetTabTextBounds(DockingTab tab)
        {
            Rectangle bounds = tab.Bounds;

            Rectangle closeButtonBounds = GetTabCloseBounds(tab);

            bounds.X += 12;
            bounds.Width -= 20;

            if (tab.TabImage != null)
            {
                bounds.X += 16;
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
            Rectangle bounds = tab.Bounds;

            bounds.X += 9;

            Rectangle bounds1 = tab.Bounds;
            // The 16×16 icon is centred vertically: Y plus half the height, minus 8. DrawTabImage
            // then draws it one pixel further right.
            bounds.Y = bounds1.Y + tab.Bounds.Height / 2 - 8;
            bounds.Size = new Size(16, 16);

            return bounds;
        }

        public Rectangle GetTabCloseHitBounds(DockingTab tab)
        {
            var result = GetTabCloseBounds(tab);
            // The clickable area is 4 pixels larger on each side than the drawn cross, e.g. (179,
            // 8, 7, 7) becomes (175, 4, 15, 15).
            result.Inflate(4, 4);
            return result;
        }

        public Rectangle GetTabCloseBounds(DockingTab tab)
        {
            Rectangle r = tab.Bounds;
            Rectangle r2 = r;

            // For bounds (0, 0, 200, 24) this yields a 7×7 box at (179, 8), i.e. 21 pixels in from
            // the right edge and centred on the vertical midline.
            r2.X = r2.Right - 21;
            r2.Width = 7;
            r2.Height = 7;
            r2.Y = r.Y + r.Height / 2 - 4;

            return r2;
        }

        public void CreateTabOutline(GraphicsPath path, Rectangle tabBounds)
        {
            // All sizes scale with height; for 24 they are: taper floor(48 / 3.5) = 13, small
            // taper 3, heavy taper 4, corner 6. The left curve then runs (X, Bottom) → (X+4,
            // Bottom−3) → (X+7, Y+3) → (X+13, Y).
            var taperLength = (int)Math.Floor(tabBounds.Height * 2 / 3.5);

            var smallTaperLength = (int)Math.Floor(tabBounds.Height / 8d);
            var heavyTaperLength = (int)Math.Floor(tabBounds.Height / 6d);
            var corner = (int)Math.Floor(tabBounds.Height / 4d);

            // The figure is left open along the bottom: FillPath closes it implicitly for the
            // fill, while DrawPath strokes only the sides and the top.
            path.AddCurve(new Point[] {
                    new Point(tabBounds.X, tabBounds.Bottom),
                    new Point(tabBounds.X + heavyTaperLength, tabBounds.Bottom - smallTaperLength),
                    new Point(tabBounds.X + taperLength - corner, tabBounds.Y + smallTaperLength),
                    new Point(tabBounds.X + taperLength, tabBounds.Y)
                });

            path.AddLine(tabBounds.X + taperLength, tabBounds.Y, tabBounds.Right - taperLength, tabBounds.Y);

            path.AddCurve(new Point[] {
                    new Point(tabBounds.Right - taperLength, tabBounds.Y),
                    new Point(tabBounds.Right - taperLength + corner, tabBounds.Y + smallTaperLength),
                    new Point(tabBounds.Right - heavyTaperLength, tabBounds.Bottom - smallTaperLength),
                    new Point(tabBounds.Right, tabBounds.Bottom)
                });
        }

        /// <summary>
        /// True by default, which means titles go through TextRenderer.
        /// </summary>
        private bool _gdiTextDrawing = true;

        public bool UseGdiTextDrawing
        {
            get
            {
                return _gdiTextDrawing;
            }
            set
            {
                _gdiTextDrawing = value;
            }
        }

        /// <summary>
        /// These fixed layout values are exposed for callers and aren't read anywhere in this
        /// class.
        /// </summary>
        public int DefaultTabWidth
        {
            get
            {
                return 200;
            }
        }

        public int TabOverlap
        {
            get
            {
                return -10;
            }
        }

        public int GroupOffset
        {
            get
            {
                return 15;
            }
        }

        public void DrawTabPanelBackground(Graphics canvas)
        {
            canvas.Clear(Color.White);
        }

        /// <summary>
        /// The ellipse keeps the zone's horizontal centre and puts its vertical centre on the
        /// zone's bottom edge, since Y − 0.15h + 2.3h/2 = Y + h. For zone (0, 12, 200, 12) it is
        /// (−70, 10.2, 340, 27.6), centred at (100, 24).
        /// </summary>
        static GraphicsPath CreateBottomRadialPath(Rectangle rectangle)
        {
            var path = new GraphicsPath();
            RectangleF bounds = rectangle;
            bounds.X -= bounds.Width * 0.35F;
            bounds.Y -= bounds.Height * 0.15F;
            bounds.Width *= 1.7F;
            bounds.Height *= 2.3F;
            path.AddEllipse(bounds);
            path.CloseFigure();
            return path;
        }
    }
}
