/*
 * Two signal views with custom drawing. FlatteningSignalView draws fixed grid lines at four values
 * and labels three of them on its value axis. PositionSignalView has a "special" mode, used only
 * while the view is not focused, in which it writes repeated text abbreviations across position
 * markers instead of the usual markers. In that mode it also hides the signal trace, the value
 * axis and the grid. The mode comes from the application setting "DrawPositionSignalSpecial". It
 * is cached in a static field shared by every instance, read lazily on the first marker draw and
 * flipped from the context menu. DrawSignal relies on DrawMarker having set _markerDrawn first.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Actions;
using BraneRix.UI.Core.Polygons;
using System;
using System.Linq;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Win32;

namespace BraneRix.SignalSheets.Core {
    public class FlatteningSignalView : SignalView {
        public FlatteningSignalView(ISignal signal, ITimeAxis timeAxis, PolygonFetcher fetcher) : base(signal, timeAxis, fetcher) {
            DrawAxisGrid = true;
        }

        /// <summary>
        /// Ignores yAxis, minorGridPen and drawMinors. It draws one major line per fixed value,
        /// converted to pixels through ValueAxis and shifted by bounds.Y. The comparisons are
        /// strict, so a line falling exactly on the top or bottom edge is skipped.
        /// </summary>
        protected override void DrawValueAxisGrid(Graphics canvas, Rectangle bounds, IValueAxis yAxis,
            Pen majorGridPen, Pen minorGridPen, bool drawMinors) {
            double[] pos = { (0.3), (0.15), (0.10), (0d) };
            for (int i = 0; i < pos.Length; i++) {
                var pixelv = ValueAxis.ValueToPixel(pos[i]) + bounds.Y;
                if (pixelv > bounds.Top && pixelv < bounds.Bottom)
                    canvas.DrawLine(majorGridPen, new PointF(bounds.X, pixelv),
                        new PointF(bounds.Right, pixelv));
            }
        }

        protected override int DrawValueAxisContent(Graphics canvas, Rectangle axisBounds, double opacity,
            Color backColor, bool uiRendering) {
            // The opacity is boosted by 1.5 and capped at 255; for example, opacity 0.5 gives
            // 0.5*1.5*255 = 191.25, so alpha is 191.
            int alpha = (int) Math.Min(255D, opacity * 1.5 * 255);
            if (alpha > 255) alpha = 255;
            Pen segPen = new Pen(Color.FromArgb(alpha, Color.DarkGray));
            int height = 0;
            // Labels and positions are paired by index (0.3 Normal, 0.15 Mild, 0.10 Severe), so
            // both arrays must keep the same length.
            string[] labels = {Strings.Normal, Strings.Mild, Strings.Severe};
            double[] poss = {0.3, 0.15, 0.10};
            for (int i = 0; i < labels.Length; i++) {
                SizeF maxSize = canvas.MeasureString(labels[i], ValueAxis.MajorFont);
                var pixelv = ValueAxis.ValueToPixel(poss[i]);
                Rectangle labelRect = axisBounds;
                labelRect.Width -= 4;
                labelRect.Height = (int) maxSize.Height;
                // Centres the label rectangle vertically on the level's pixel, measured from
                // axisBounds.Top.
                labelRect.Y = (int) (pixelv + axisBounds.Top - maxSize.Height / 2);
                // Text and tick are drawn only when the whole label fits inside the axis, opacity
                // is exactly 1 and this is UI rendering, so faded or non-UI passes draw no labels.
                if (axisBounds.Contains(labelRect) && opacity == 1 && uiRendering) {
                    TextFormatFlags ffs = TextFormatFlags.Right | TextFormatFlags.VerticalCenter |
                                          TextFormatFlags.PreserveGraphicsTranslateTransform;
                    TextRenderer.DrawText(canvas, labels[i], ValueAxis.MajorFont, Rectangle.Truncate(labelRect),
                        Color.Black, backColor, ffs);
                    float yy = labelRect.Y + labelRect.Height / 2;
                    if (yy > axisBounds.Top && yy < axisBounds.Bottom) {
                        canvas.DrawLine(segPen, axisBounds.Right-6, yy, axisBounds.Right, yy);
                    }
                }
            }

            segPen.Dispose();

            return height;
        }
    }

    public class PositionSignalView : SignalView {
        public PositionSignalView(ISignal signal, ITimeAxis timeAxis, PolygonFetcher fetcher) : base(signal, timeAxis,
            fetcher) {
        }

        protected override void DrawMarker(DrawEventArgs args, Marker marker, IEventType type, Rectangle bounds,
            bool isDeleted) {
            // Set before any branch, so once any marker has been drawn, DrawSignal stops drawing
            // the trace in special mode.
            _markerDrawn = true;
            if (args.Printing) {
                base.DrawMarker(args, marker, type, bounds, isDeleted);
                return;
            }

            // The setting is loaded once into a static field, so every PositionSignalView shares
            // it and a toggle made in one view applies to all.
            if (_specialDrawing == -1) {
                if (Workspace.Application.Settings.GetBoolValue("DrawPositionSignalSpecial", true)) {
                    _specialDrawing = 1;
                }
                else {
                    _specialDrawing = 0;
                }
            }
            // The focused view, or any view when special mode is off, falls back to standard
            // marker drawing.
            if ((Parent != null && StudyCanvas.FocusView == this && !args.Printing) || _specialDrawing == 0) {
                base.DrawMarker(args, marker, type, bounds, isDeleted);
            }
            else if (_specialDrawing == 1) {
                // The abbreviation length is computed once per instance, on its first special
                // draw.
                if (!_labelOffsetCalculated) {
                    _labelOffsetCalculated = true;
                    GenerateAbbreviationMap();
                }

                Rectangle myBounds = Bounds;
                Graphics canvas = args.Canvas;

                // Only markers whose key starts with "Position" (case-insensitive) get text. In
                // special mode other markers draw nothing.
                if (marker.Key.ToString().StartsWith("Position", true, System.Globalization.CultureInfo.CurrentCulture)) {
                    using (Font font = new Font("Tahoma", 18, FontStyle.Regular)) {
                        string label = type.Properties.ShortLabel;
                        // Fallback order: the short label; else the first _labelOffset characters
                        // of the long label (offset 2 turns "Supine" into "Su"); else its first
                        // character if it is shorter; else the first two characters of the
                        // classification name.
                        if (string.IsNullOrEmpty(label)) {
                            string longLabel = type.Properties.Label;
                            if (!string.IsNullOrEmpty(longLabel)) {
                                if (longLabel.Length >= _labelOffset) {
                                    label = longLabel.Substring(0, _labelOffset);
                                }
                                else {
                                    label = longLabel.Substring(0, 1);
                                }
                            }
                            else {
                                label = type.Type.Classification.ToString().Substring(0, 2);
                            }
                        }

                        if (!string.IsNullOrEmpty(label)) {
                            // Measured once per instance from the first label drawn, then tripled
                            // in width so repeats are spaced apart; a 20x29 measurement gives
                            // 60x29 cells. Later labels reuse this size.
                            if (_labelSize.Width == -1) {
                                _labelSize = System.Drawing.Size.Truncate(canvas.MeasureString(label, font));
                                _labelSize.Width = _labelSize.Width * 3;
                            }

                            // Text is drawn through GDI on the Graphics' device context, with
                            // transparent background mode. The old object must be selected back
                            // before ReleaseHdc, and the font handle deleted afterwards.
                            IntPtr h = canvas.GetHdc();
                            Win32.RECT r = new Win32.RECT();
                            IntPtr ff = font.ToHfont();
                            WindowsAPI.SetBkMode(h, 1);
                            IntPtr old = WindowsAPI.SelectObject(h, ff);

                            uint color = (uint) System.Drawing.ColorTranslator.ToOle(type.Properties.CaptionColor);
                            WindowsAPI.SetTextColor(h, color);

                            int offset = bounds.X;
                            // Skips whole cells left of the dirty area. With bounds.X=100,
                            // DirtyBounds.X=400 and width 60: 100 > 340 is false, so myOffset=5
                            // and drawing starts at 400. With bounds.X=380, 380 > 340 gives
                            // myOffset=0 and a start at 380.
                            bool _isMinus = offset > args.DirtyBounds.X - _labelSize.Width;
                            int myOffset = Math.Abs((bounds.X - args.DirtyBounds.X) / _labelSize.Width);
                            if (_isMinus)
                                myOffset = 0;

                            offset = bounds.X + _labelSize.Width * myOffset;
                            // The right stop is the smallest of the marker's right edge, the dirty
                            // right edge and the view's right edge.
                            int dirtyRigh = Math.Min(bounds.Right, Math.Min(args.DirtyBounds.Right, myBounds.Right));
                            // Markers narrower than one cell get no text.
                            if (bounds.Width >= _labelSize.Width) {
                                Rectangle r1 = new Rectangle(offset, myBounds.Bottom - myBounds.Height / 2 - _labelSize.Height / 2, _labelSize.Width, _labelSize.Height);

                                while (r1.X <= dirtyRigh) {
                                    Rectangle r2 = r1;
                                    // Shifts the cell into the device context's coordinates by
                                    // subtracting the dirty-area origin and Canvas.YLocation.
                                    r2.X -= args.DirtyBounds.X;
                                    r2.Y -= args.DirtyBounds.Y + Canvas.YLocation;
                                    WindowsAPI.ExtTextOut(h, r2.Left, r2.Top, 0, ref r, label, (uint) label.Length,
                                        null);
                                    r1.X += _labelSize.Width;
                                    // Stops once a cell reaches the marker's right edge; the first
                                    // cell is still written if it starts within the dirty range.
                                    if (r1.Right >= bounds.Right) {
                                        break;
                                    }
                                }
                            }

                            WindowsAPI.SelectObject(h, old);
                            canvas.ReleaseHdc();
                            DeleteObject(ff);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tri-state: -1 means not yet read from settings, 0 means standard drawing, 1 means
        /// special drawing.
        /// </summary>
        static int _specialDrawing = -1;
        private bool _labelOffsetCalculated = false;
        /// <summary>
        /// Number of leading long-label characters used as the abbreviation: 1, or 2 when first
        /// letters collide.
        /// </summary>
        private int _labelOffset = 1;
        /// <summary>
        /// A width of -1 marks the cell size as not yet measured.
        /// </summary>
        private Size _labelSize = new Size(-1,-1);
        private bool _markerDrawn = false;

        /// <summary>
        /// Sets _labelOffset to 2 if any of the five position names shares its first letter with an
        /// earlier one, since one-letter abbreviations would then be ambiguous. Each name comes
        /// from the workspace event type's label, or from the classification text when the type is
        /// missing. Any exception leaves the offset at 1.
        /// </summary>
        private void GenerateAbbreviationMap() {
            try {
                List<string> labels = new List<string>();

                MarkerType[] poses = new[] {
                    FullTypes.Position.Supine, FullTypes.Position.Left, FullTypes.Position.Right,
                    FullTypes.Position.Prone, FullTypes.Position.Upright
                };
                foreach (MarkerType t in poses) {
                    IEventType pType = Workspace.Application.Events.Types[t];
                    string posName = pType == null ? (string)(StringExpression)t.Classification : pType.Properties.Label;
                    foreach (string label in labels) {
                        if (posName.StartsWith(label.Substring(0, 1))) {
                            _labelOffset = 2;
                            return;
                        }
                    }

                    labels.Add(posName);
                }
            }
            catch {
                // ignored
            }
        }

        void OnSetSpecialDrawing(object sender, EventArgs e)
        {
            // Negates the stored setting, writes it back, updates the shared static cache and
            // redraws only this view.
            bool useSpecial = !Workspace.Application.Settings.GetBoolValue("DrawPositionSignalSpecial", true);

            Workspace.Application.Settings.SetBoolValue("DrawPositionSignalSpecial", useSpecial);

            if (useSpecial)
            {
                _specialDrawing = 1;
            }
            else
            {
                _specialDrawing = 0;
            }
            Redraw();
        }

        public override void PopulateContextMenu(ContextMenuStrip menu, Point location)
        {
            // The checkmark reflects the stored setting rather than the cached field.
            bool useSpecial = Workspace.Application.Settings.GetBoolValue("DrawPositionSignalSpecial", true);

            ToolStripMenuItem mi = new ToolStripMenuItem(Strings.UseSpecialDrawing);
            mi.Click += OnSetSpecialDrawing;
            if (useSpecial)
            {
                mi.Checked = true;
            }

            menu.Items.Add(mi);
            base.PopulateContextMenu(menu, location);
        }

        /// <summary>
        /// Keeps the base horizontal extent but stretches the height to the full view height.
        /// </summary>
        public override Rectangle GetMarkerPixelBounds(Marker marker) {
            System.Drawing.Rectangle r = base.GetMarkerPixelBounds(marker);
            r.Y = r.Y;
            r.Height = Height;
            return r;
        }

        /// <summary>
        /// When not printing, the trace is drawn only if no marker has been drawn yet, the device
        /// is acquiring, special mode is off, or this view has focus.
        /// </summary>
        protected override void DrawSignal(Graphics canvas, Rectangle bounds, int pfrom, int pto, DrawEventArgs args) {
            if (args.Printing) {
                base.DrawSignal(canvas, bounds, pfrom, pto, args);
                return;
            }

            if (!_markerDrawn || StudyCanvas.Document.Workspace.DeviceStatus == DeviceStatus.Acquiring || _specialDrawing == 0 ||
                (Parent != null && StudyCanvas.FocusView == this)) {
                base.DrawSignal(canvas, bounds, pfrom, pto, args);
            }
        }

        public override int DrawValueAxis(Graphics canvas, Rectangle axisBounds, double opacity, Color backColor,
            bool uiRendering) {
            // Returns width 0, hiding the axis, unless special mode is off or the view has focus;
            // the unloaded state -1 also hides it.
            if (_specialDrawing == 0 || (Parent != null && StudyCanvas.FocusView == this))
                return base.DrawValueAxis(canvas, axisBounds, opacity, backColor, uiRendering);
            return 0;
        }

        public override string DisplayLabel {
            get {
                // An unfocused view shows its plain Label instead of the base display label.
                if (Parent != null && StudyCanvas.FocusView == this)
                    return base.DisplayLabel;
                else return Label;
            }
        }

        protected override void DrawGrid(Graphics canvas, Rectangle bounds, ITimeAxis timeAxis, IValueAxis yAxis,
            bool drawMinors) {
            // Only special mode 1 skips the grid; the unloaded state -1 still draws it.
            if (_specialDrawing != 1) {
                base.DrawGrid(canvas, bounds, timeAxis, yAxis, drawMinors);
            }
        }
    }
}
