/*
 * Paints event markers onto a GDI+ Graphics surface and works out the rectangles they occupy.
 * DrawMarker is the entry point. It resolves the label and duration, then picks a painter from the
 * template's SubMarker flag and DisplayType: plain bar, box, sticky note or rounded label. It
 * returns the rectangle it painted into, which for notes and labels comes from GetMarkerBounds.
 * The painters share static fonts and one reused GraphicsPath. Note sizes are kept in the marker's
 * "bounds" property as "width;height;y"; GetMarkerBounds can write it, and both GetMarkerBounds
 * and GetNoteBounds read it back.
 */
using System;
using BraneRix.UI.Core.Resources;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using System.Drawing;
using System.Drawing.Drawing2D;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Core
{
    /// <summary>
    /// Stateless apart from the shared static fonts, path and images; every member is static.
    /// </summary>
    public class MarkerDrawing
    {
        /// <summary>
        /// Returns the rectangle actually used. Box and bar markers return the incoming bounds
        /// (after the width clamp); note and label markers return the rectangle computed by
        /// GetMarkerBounds.
        /// </summary>
        public static Rectangle DrawMarker(Marker marker, float opacity, double value, string signalUnit,
            IEventTemplate template, Rectangle bounds,bool isDeleted, Graphics canvas)
        {
            // A zero or negative width becomes 1, so even a very short marker still gets a
            // one-pixel column.
            bounds.Width = Math.Max(1, bounds.Width);
            canvas.SmoothingMode = SmoothingMode.AntiAlias;
            
            string label = template.Label;
            string sLabel = template.ShortLabel;

            // With no marker, the duration shown in captions falls back to one second.
            var duration = TimeSpan.FromSeconds(1);
            if (marker != null)
            {
                duration = marker.Period.Duration;
            }
            // An empty template label falls back to the marker key's type name; if that is
            // unavailable as well, the label stays empty.
            if (String.IsNullOrEmpty(label))
            {
                if (marker?.Key != null)
                {
                    label = marker.Key.Type.ToString();
                }
            }
            // Sub-markers are always painted as plain bars, whatever their DisplayType. The last
            // argument means "automatic": it is true when there is no scoring key or the key type
            // prints as "Automatic", and false makes the bar show a small indicator dot.
            if (template.SubMarker)
            {
                DrawPlainMarker(label, sLabel, opacity, duration, value, signalUnit, template, bounds,isDeleted,
                    (marker.Properties.ScoringKey == null ||
                     marker.Properties.ScoringKey.Type.ToString() == "Automatic"), canvas);
            }
            else
            {
                switch (template.DisplayType)
                {
                    case EventDisplayType.Box:
                        DrawBoxMarker(label, sLabel, duration, value, signalUnit,  template, bounds,isDeleted, canvas);
                        break;
                    case EventDisplayType.Note:
                        // Note and label markers replace bounds with their own computed size, so
                        // the caller receives the area really painted.
                        bounds = GetMarkerBounds(bounds, marker, template, label, canvas);
                        DrawNoteMarker(marker, template,bounds, canvas);
                        break;
                    case EventDisplayType.Label:
                        bounds = GetMarkerBounds(bounds, marker, template, label, canvas);
                        DrawLabelMarker(label, template, bounds, false, canvas);
                        break;
                    // Bar and any display type not listed above fall through to the plain bar
                    // painter.
                    case EventDisplayType.Bar:
                    default:
                        DrawPlainMarker(label, sLabel, opacity, duration, value, signalUnit, template, bounds, isDeleted,
                            (marker.Properties.ScoringKey == null ||
                             marker.Properties.ScoringKey.Type.ToString() == "Automatic"), canvas);
                        break;
                }
            }

            // Smoothing is left at None on exit, not restored to whatever the caller had set.
            canvas.SmoothingMode = SmoothingMode.None;
            return bounds;
        }

        /// <summary>
        /// Shared for the life of the process and reused by every call, so they are not disposed
        /// here.
        /// </summary>
        private static readonly Font MarkerFont = new Font("Tahoma", 7);
        private static readonly Font MarkerFontLarge = new Font("Tahoma", 8,FontStyle.Bold);

        /// <summary>
        /// Draws a bar marker in three layers: an optional translucent fill over the whole bounds,
        /// a thin caption strip along the top, and a centred text pill. The pill tries the full
        /// label, then the short label, then the info text alone.
        /// </summary>
        private static void DrawPlainMarker(string label, string shortLabel, float opacity, TimeSpan duration, double value, string unit, IEventTemplate properties,
            Rectangle bounds,bool isDeleted, bool isAutomatic, Graphics canvas)
        {
            Rectangle plainBounds = bounds;
            // Only the position and width of plainBounds matter below, because GetCaptionBounds
            // replaces the height with 6.
            plainBounds.Height = DefaultMarkerHeight;

            Color textColor = properties.CaptionColor;
            Color backColor = properties.BackgroundColor;
            canvas.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // Capping at 1 keeps opacity * 255 within the alpha range. For example, 0.6 gives
            // alpha 153; a deleted marker gets 0.6 * 0.3 = 0.18, which gives alpha 45.
            opacity = Math.Min(1, opacity);
            if (isDeleted)
            {
                // Deletion takes precedence, so a deleted sub-marker is dimmed by 0.3 only, never
                // by 0.3 and 0.6 together.
                opacity *= 0.3f;
            }
            else if (properties.SubMarker)
            {
                opacity *= 0.6f;
            }

            // Background alpha is fixed at 50 or 140 and ignores the opacity computed above.
            if (properties.ShowBackground)
            {
                if (properties.SubMarker && isDeleted)
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(50, backColor)))
                        canvas.FillRectangle(brush, bounds);
                }
                else
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(140, backColor)))
                        canvas.FillRectangle(brush, bounds);
                }
            }
            Color borderColor = properties.BorderColor;


            using (var format = new StringFormat(StringFormat.GenericTypographic))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                // The caption strip starts 2 px below the top and is 6 px high. For example,
                // bounds (100, 40, 80, 50) give a caption of (100, 42, 80, 6).
                Rectangle captionBounds = GetCaptionBounds(plainBounds);

                if (properties.ShowCaption)
                {
                    using (Brush allCapsBrush = new SolidBrush(Color.FromArgb((int)(opacity * 255), textColor)))
                    {
                        // Strips wider than 10 px get the outlined polygon with legs hanging
                        // below; narrower ones get a plain filled rectangle.
                        if (captionBounds.Width > 10)
                        {
                            Point[] pts = GetOutlinePolygon(captionBounds);
                            canvas.FillPolygon(allCapsBrush, pts);
                            using (Pen pen = new Pen(Color.FromArgb((int)(opacity * 255), borderColor)))
                            {
                                canvas.DrawPolygon(pen, pts);
                                // Manually scored markers get a fully opaque 4x4 dot on the
                                // top-right corner. With a caption right edge of 180 and top of
                                // 42, the dot sits at (177, 40, 4, 4).
                                if (isAutomatic == false)
                                {
                                    using (Brush ruleBrush = new SolidBrush(Color.FromArgb(255, borderColor)))
                                    {
                                        Rectangle indicator = new Rectangle(captionBounds.Right - 3,
                                            captionBounds.Top - 2,
                                            4, 4);
                                        canvas.FillEllipse(ruleBrush, indicator);
                                    }
                                }
                            }
                        }
                        else
                        {
                            canvas.FillRectangle(allCapsBrush, captionBounds);
                            using (Pen pen = new Pen(Color.FromArgb((int)(opacity * 255), borderColor)))
                            {
                                // DrawRectangle covers width + 1 and height + 1 pixels, so the
                                // size is reduced first to keep the outline inside the strip.
                                captionBounds.Width -= 1;
                                captionBounds.Height -= 1;
                                canvas.DrawRectangle(pen, captionBounds);
                                captionBounds.Width += 1;
                            }
                        }
                    }
                }
                if (properties.ShowLabel)
                {
                    canvas.SmoothingMode = SmoothingMode.Default;

                    if (!properties.ShowLabel)
                    {
                        label = string.Empty;
                        shortLabel = string.Empty;
                    }

                    // With both flags set the text looks like "(<duration>, <peak-to-peak>)". The
                    // trailing ", " is trimmed when there is no peak value, and the text stays
                    // empty when neither flag is set. If only ShowPeakToPeak is set and the value
                    // is NaN, the result is "()".
                    string infoText = string.Empty;
                    if (properties.ShowDuration || properties.ShowPeakToPeak)
                    {
                        infoText += "(";
                        if (properties.ShowDuration)
                        {
                            infoText += TimeSpanUtils.TimespanToFormatText(duration, true) + ", ";
                        }
                        if (properties.ShowPeakToPeak && !double.IsNaN(value))
                        {
                            infoText += FormatPeakToPeakValue(value, unit);
                        }
                        infoText = infoText.TrimEnd(',', ' ');
                        infoText += ")";
                    }

                    // The measured text gets 6 px of padding. It is drawn in full only if it is
                    // still more than 5 px narrower than the caption strip.
                    var size = Size.Truncate(canvas.MeasureString(label + " " + infoText, MarkerFont));
                    size.Width += 6;

                    if (size.Width < captionBounds.Width - 5)
                    {
                        // The pill is centred on the strip and is usually taller than it. For
                        // example, caption (100, 42, 80, 6) and size (40, 12) give p = (120, 39),
                        // so the pill overlaps above and below the strip.
                        Point p = new Point(captionBounds.X + captionBounds.Width / 2 - size.Width / 2,
                            captionBounds.Location.Y + captionBounds.Height / 2 - size.Height / 2);
                        Rectangle fullBounds = new Rectangle(p, size);

                        // The pill background is the opaque system Info colour with a light grey
                        // border; only the text alpha reflects deletion.
                        using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(255, System.Drawing.SystemColors.Info)))
                        {
                            canvas.FillRectangle(solidBrush, fullBounds);
                        }

                        using (Pen pen = new Pen(Color.LightGray))
                        {
                            canvas.DrawRectangle(pen, fullBounds);
                        }
                        if (isDeleted)
                        {
                            using (Brush labelBrush = new SolidBrush(Color.FromArgb((int)(opacity * 255), Color.Black)))
                            {
                                canvas.DrawString(label + " " + infoText, MarkerFont, labelBrush, fullBounds, format);
                            }
                        }
                        else
                        {
                            // Non-deleted text is nudged 1 px right and down. NoClip and NoWrap
                            // keep glyph overhang and long text on one uncut line.
                            fullBounds.X += 1;
                            fullBounds.Width -= 1;
                            fullBounds.Y += 1;
                            format.FormatFlags |= StringFormatFlags.NoClip;
                            format.FormatFlags |= StringFormatFlags.NoWrap;
                            canvas.DrawString(label + " " + infoText, MarkerFont, Brushes.Black, fullBounds, format);
                        }
                    }
                    else
                    {
                        // Second try, with the short label: 2 px padding and 1 px slack. An empty
                        // short label skips straight to the info-only fallback.
                        var sssize = Size.Truncate(canvas.MeasureString(shortLabel + " " + infoText, MarkerFont));
                        sssize.Width += 2;

                        if ((sssize.Width < captionBounds.Width - 1) && shortLabel.Length > 0)
                        {
                            Point p = new Point(captionBounds.X + captionBounds.Width / 2 - sssize.Width / 2,
                                captionBounds.Location.Y + captionBounds.Height / 2 - sssize.Height / 2);
                            Rectangle fullBounds = new Rectangle(p, sssize);
                            fullBounds.Y += 1;

                            using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(255, System.Drawing.SystemColors.Info)))
                            {
                                canvas.FillRectangle(solidBrush, fullBounds);
                            }

                            using (Pen pen = new Pen(Color.LightGray))
                            {
                                canvas.DrawRectangle(pen, fullBounds);
                            }

                            if (isDeleted)
                            {
                                using (Brush labelBrush = new SolidBrush(Color.FromArgb((int)(opacity * 255), Color.Black)))
                                {
                                    canvas.DrawString(shortLabel + " " + infoText, MarkerFont, labelBrush, fullBounds, format);
                                }
                            }
                            else
                            {

                                canvas.DrawString(shortLabel + " " + infoText, MarkerFont, Brushes.Black, fullBounds, format);
                            }
                        }
                        else
                        {
                            // Last try: the info text alone, without parentheses and always in
                            // black. If even that does not fit, no text is drawn.
                            infoText = infoText.Trim('(', ')');
                            sssize = Size.Truncate(canvas.MeasureString(infoText, MarkerFont));
                            sssize.Width += 2;
                            if (sssize.Width < captionBounds.Width - 5)
                            {
                                Point p = new Point(captionBounds.X + captionBounds.Width / 2 - sssize.Width / 2,
                                captionBounds.Location.Y + captionBounds.Height / 2 - sssize.Height / 2);
                                Rectangle fullBounds = new Rectangle(p, sssize);
                                fullBounds.Y += 1;

                                using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(255, System.Drawing.SystemColors.Info)))
                                {
                                    canvas.FillRectangle(solidBrush, fullBounds);
                                }

                                using (Pen pen = new Pen(Color.LightGray))
                                {
                                    canvas.DrawRectangle(pen, fullBounds);
                                }

                                
                                canvas.DrawString(infoText, MarkerFont, Brushes.Black, fullBounds, format);

                            }
                        }
                    }
                }
            }
        }

       /// <summary>
       /// AxisUtils picks a magnitude for the value and scales it down. The result is printed with
       /// no decimals, then the magnitude suffix and the unit are appended with no spaces.
       /// </summary>
       private static string FormatPeakToPeakValue(double value, string unit)
        {
            var scale = AxisUtils.CalculateScaleType(value);
            double v = AxisUtils.ScaleValueDown(value, scale);
            string mag = AxisUtils.MagnitudeToString(scale);
            return v.ToString("f0") + mag + unit;
        }

        /// <summary>
        /// Only the presence of an "autosize" property matters, not its value. A missing "notes"
        /// property renders an empty note.
        /// </summary>
        private static void DrawNoteMarker(Marker marker, IEventTemplate properties, Rectangle bounds, Graphics canvas)
        {
            StickyNoteVm stickyVm = new StickyNoteVm(bounds, false);
            string notes = string.Empty;
            var autoSize = marker.Properties["autosize"];
            var npr = marker.Properties["notes"];
            if (npr != null)
            {
                notes = npr.Value;
            }
            Color backColor = properties.BackgroundColor;
            Color borderColor = properties.BorderColor;
            stickyVm.Render(canvas, notes, bounds, true, true, autoSize != null, backColor, borderColor, false);
        }

        /// <summary>
        /// Draws a rounded box filled at alpha 127 (0.5), bold text at alpha 204 (0.8) offset 7 px
        /// right and 3 px down, and a border in the caption colour at alpha 178 (0.7). Deletion
        /// scales all three by 0.4; the fill, for example, drops to 0.2, which gives alpha 51.
        /// </summary>
        private static void DrawLabelMarker(string label, IEventTemplate properties, Rectangle bounds,bool isDeleted, Graphics canvas)
        {
            Color backColor = properties.BackgroundColor;
            Color textColor = properties.CaptionColor;

            // The returned path is the shared instance and is only valid until the next
            // CreateRoundRect call, so it is filled and stroked before anything else builds a
            // path.
            var roundedBorder = CreateRoundRect(bounds);
            
            float trans1 = 0.7f;
            float trans2 = 0.5f;
            float trans3 = 0.8f;
            if (isDeleted)
            {
                trans1 *= 0.4f;
                trans2 *= 0.4f;
                trans3 *= 0.4f;
            }

            using (Brush b = new SolidBrush(Color.FromArgb((int)(trans2 * 255), backColor)))
            {
                canvas.FillPath(b, roundedBorder);
            }
            using (Brush textBrush = new SolidBrush(Color.FromArgb((int)(trans3 * 255), Color.Black)))
            {
                using (var format = new StringFormat(StringFormat.GenericTypographic))
                {
                    canvas.DrawString(label, MarkerFontLarge, textBrush, bounds.X + 7, 3 + bounds.Y, format);
                }
            }
            using (Pen pen = new Pen(Color.FromArgb((int)(trans1 * 255), textColor)))
            {
                // Inset alignment keeps the border stroke inside the rounded path.
                pen.Alignment = PenAlignment.Inset;
                canvas.DrawPath(pen, roundedBorder);
            }
        }

        /// <summary>
        /// Draws a full rectangle with a translucent fill and border, then stacks text lines in the
        /// label area: the label (12 px step), the duration (10 px step), then the peak-to-peak
        /// value, plus a lock icon for markers that cannot move.
        /// </summary>
        private static void DrawBoxMarker(string label, string shortLabel, TimeSpan duration, double peakToPeakValue, string unit, IEventTemplate properties,
            Rectangle bounds, bool isDeleted, Graphics canvas)
        {
            Color backColor = properties.BackgroundColor;

            // Alphas work out to 153 for the border, 76 for the fill and 204 for the text; a
            // deleted box drops to about 61, 30 and 81.
            float trans1 = 0.6f;
            float trans2 = 0.3f;
            float trans3 = 0.8f;
            if (isDeleted)
            {
                trans1 *= 0.4f;
                trans2 *= 0.4f;
                trans3 *= 0.4f;
            }

            if (properties.ShowBackground)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb((int)(trans2 * 255), backColor)))
                    canvas.FillRectangle(brush, bounds);
            }

            using (Pen pen = new Pen(Color.FromArgb((int)(trans1 * 255), backColor)))
            {
                // Width and height are reduced by 1 so the outline stays within bounds.
                canvas.DrawRectangle(pen, new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1));
            }


            // The label area is inset 4 px from the left and 2 px from the top, is 9 px high and
            // 18 px narrower than the box (a 100 px box gives 82 px), which leaves room for the
            // lock icon.
            Rectangle labelRect = GetLabelBounds(bounds);


            if (properties.ShowLabel)
            {
                Size size = Size.Truncate(canvas.MeasureString(label, MarkerFontLarge));

                // The line advances only when a label is drawn. If neither the label nor the short
                // label fits, the duration moves up into its place.
                if (size.Width < labelRect.Width)
                {
                    using (Brush labelBrush = new SolidBrush(Color.FromArgb((int)(trans3 * 255), Color.Black)))
                    {
                        canvas.DrawString(label, MarkerFontLarge, labelBrush, labelRect.Location);
                    }
                    labelRect.Offset(0, 12);
                }
                else
                {
                    size = Size.Truncate(canvas.MeasureString(shortLabel, MarkerFontLarge));
                    if (size.Width < labelRect.Width)
                    {
                        using (Brush labelBrush = new SolidBrush(Color.FromArgb((int)(trans3 * 255), Color.Black)))
                        {
                            canvas.DrawString(shortLabel, MarkerFontLarge, labelBrush, labelRect.Location);
                        }
                        labelRect.Offset(0, 12);
                    }
                }
            }

            // Deleted boxes show neither duration nor peak-to-peak. The duration line advances 10
            // px even when its text was too wide to draw.
            if (properties.ShowDuration && !isDeleted)
            {
                string durationText = String.Format(Strings.Duration, duration.TotalSeconds);

                Size size = Size.Truncate(canvas.MeasureString(durationText, MarkerFont));

                if (size.Width < labelRect.Width)
                {
                    using (Brush labelBrush = new SolidBrush(Color.FromArgb((int)(trans3 * 255), Color.Black)))
                    {
                        canvas.DrawString(durationText, MarkerFont, labelBrush, labelRect.Location);
                    }
                }
                labelRect.Offset(0, 10);
            }
            if (properties.ShowPeakToPeak && !isDeleted)
            {
                string peakToPeakText = String.Format(Strings.PeakToPeak, FormatPeakToPeakValue(peakToPeakValue, unit));

                Size size = Size.Truncate(canvas.MeasureString(peakToPeakText, MarkerFont));

                if (size.Width < labelRect.Width)
                {
                    using (Brush labelBrush = new SolidBrush(Color.FromArgb((int)(trans3 * 255), Color.Black)))
                    {
                        canvas.DrawString(peakToPeakText, MarkerFont, labelBrush, labelRect.Location);
                    }
                }
            }
            // The lock icon is drawn 14 px from the right edge and 4 px from the top, and only
            // when the box is wider than 11 px.
            if (!properties.CanMove && bounds.Width > 11)
            {
                canvas.DrawImageUnscaled(Images.Locked_10, new Point(bounds.Right - 14, bounds.Top + 4));
            }
        }


        /// <summary>
        /// One path is shared by every call. CreateRoundRect resets and refills it each time, so
        /// callers must not keep the returned reference.
        /// </summary>
        private static readonly GraphicsPath _path = new GraphicsPath();
        /// <summary>
        /// Builds the path clockwise from the top edge, with 8 px corner arcs at 270, 0, 90 and 180
        /// degrees. The right and bottom edges sit at width - 1 and height - 1 so the shape stays
        /// inside bounds.
        /// </summary>
        private static GraphicsPath CreateRoundRect(Rectangle bounds)
        {
            _path.Reset();

            float x = (float)bounds.X;
            float y = (float)bounds.Y;
            float width = (float)bounds.Width - 1;
            float height = (float)bounds.Height - 1;
            float diam = 8;
            _path.AddLine(x + diam, y, x + width - diam, y);
            _path.AddArc(x + width - diam, y, diam, diam, 270.0F, 90.0F);
            _path.AddLine(x + width, y + diam, x + width, y + height - diam);
            _path.AddArc(x + width - diam, y + height - diam, diam, diam, 0.0F, 90.0F);
            _path.AddLine(x + width - diam, y + height, x + diam, y + height);
            _path.AddArc(x, y + height - diam, diam, diam, 90.0F, 90.0F);
            _path.AddLine(x, y + height - diam, x, y + diam);
            _path.AddArc(x, y, diam, diam, 180.0F, 90.0F);
            _path.CloseFigure();
            return _path;
        }

        /// <summary>
        /// Seven points trace the top edge, drop both sides half the strip height below the bottom,
        /// then slant back in to the bottom. For caption (100, 42, 80, 6) the half height is 3 and
        /// the points are (100,42), (179,42), (179,50), (176,47), (103,47), (100,50), (100,42).
        /// </summary>
        internal static Point[] GetOutlinePolygon(Rectangle bounds)
        {
            Point[] pts = new Point[7];
            int height = bounds.Height / 2;
            pts[0] = bounds.Location;
            pts[1].X = bounds.Right - 1;
            pts[1].Y = bounds.Top;
            pts[2].X = bounds.Right - 1;
            pts[2].Y = bounds.Bottom - 1 + height;
            pts[3].X = bounds.Right - height - 1;
            pts[3].Y = bounds.Bottom - 1;
            pts[4].X = bounds.Left + height;
            pts[4].Y = bounds.Bottom - 1;
            pts[5].X = bounds.Left;
            pts[5].Y = bounds.Bottom - 1 + height;
            pts[6].X = bounds.Left;
            pts[6].Y = bounds.Top;
            return pts;
        }

        /// <summary>
        /// The strip is full width, starts 2 px below the top and is 6 px high, whatever the
        /// incoming height.
        /// </summary>
        private static Rectangle GetCaptionBounds(Rectangle bounds)
        {
            Rectangle ab = bounds;
            ab.Y += 2;
            ab.Height = 6;
            return ab;
        }

        /// <summary>
        /// This 10 px value sets the plain bar height and the distance sub-markers are pushed down.
        /// </summary>
        public static int DefaultMarkerHeight
        {
            get { return 10; }
        }
        private static Rectangle GetLabelBounds(Rectangle bounds)
        {
            Rectangle ab = bounds;
            ab.Y = bounds.Y + 2;
            ab.Height = 9;
            ab.X = bounds.X + 4;
            ab.Width = bounds.Width - 18;

            return ab;
        }

        /// <summary>
        /// A null template returns bounds unchanged. Sub-markers move down 15 px (10 + 5) and are 5
        /// px high. Bars keep their full height only when a background is shown; otherwise they are
        /// 10 px. Box markers have no case and keep the incoming bounds.
        /// </summary>
        public static Rectangle GetMarkerBounds(Rectangle bounds, Marker marker, IEventTemplate markerProperties, string label,Graphics canvas)
        {
            if (markerProperties != null)
            {
                Rectangle plainBounds = bounds;
                if (markerProperties.SubMarker)
                {
                    plainBounds.Offset(0, DefaultMarkerHeight + 5);
                    plainBounds.Height = DefaultMarkerHeight / 2;
                }
                else
                {
                    switch (markerProperties.DisplayType)
                    {
                        case EventDisplayType.Bar:
                            if (!markerProperties.ShowBackground)
                            {
                                plainBounds.Height = DefaultMarkerHeight;
                            }
                            break;
                        case EventDisplayType.Note:
                            // An autosized note with no stored bounds is measured at 100 px width.
                            // The size and y are then saved into a new "bounds" property on the
                            // marker, so later calls take the stored branch below.
                            var boundsProperty = marker.Properties["bounds"];
                            if (boundsProperty == null && marker.Properties["autosize"] != null)
                            {
                                string notes = string.Empty;
                                var notesProp = marker.Properties["notes"];
                                if(notesProp != null)
                                {
                                    notes = notesProp.Value;
                                }
                                StickyNoteVm vm = new StickyNoteVm(new Rectangle(Point.Empty, new Size(100, 0)),false);
                                vm.UpdateSize(notes);
                                plainBounds = new Rectangle(bounds.Location, new Size(vm.Width, vm.Height));
                                boundsProperty = MarkerProperty.CreateBounds(String.Format("{0};{1};{2}", plainBounds.Width, plainBounds.Height, plainBounds.Y));
                                marker.Properties.Add(boundsProperty);
                            }
                            if (boundsProperty == null)
                            {
                                // Notes without stored bounds and without autosize get a 160x160
                                // default at the incoming location.
                                plainBounds = new Rectangle(bounds.Location, new Size(160, 160));
                            }
                            else
                            {
                                string[] parts = boundsProperty.Value.Split(';');
                                int w;
                                int h;
                                int y;
                                // The stored y replaces the incoming y, while x is kept. If the
                                // stored text does not parse, the incoming bounds are kept
                                // unchanged.
                                if (int.TryParse(parts[0], out w) && int.TryParse(parts[1], out h) && int.TryParse(parts[2], out y))
                                {
                                    plainBounds = new Rectangle(new Point(bounds.X, y), new Size(w, h));
                                }
                            }
                            break;
                        case EventDisplayType.Label:
                            // Labels start at 30x20 and widen by the measured label text, but only
                            // when ShowLabel is set.
                            plainBounds = new Rectangle(bounds.Location, new Size(30, 20));
                            if (canvas != null)
                            {
                                Size size = Size.Truncate(canvas.MeasureString(label, MarkerFont));
                                if (markerProperties.ShowLabel)
                                {
                                    plainBounds.Width += size.Width;
                                }
                            }
                            else
                            {
                                // Without a canvas, the width is estimated as point size times
                                // character count: a five-character label adds 7 * 5 = 35 px,
                                // whether or not ShowLabel is set.
                                plainBounds.Width += (int)(MarkerFont.SizeInPoints * label.Length);
                            }
                            break;
                    }
                }
                return plainBounds;
            }

            return bounds;
        }

        /// <summary>
        /// Unlike GetMarkerBounds, x always comes from xPos, and with no stored bounds the note
        /// defaults to y = 100 and 160x160. Stored text that does not parse yields Rectangle.Empty.
        /// </summary>
        public static Rectangle GetNoteBounds(Marker marker, IEventTemplate markerProperties, int xPos)
        {
            Rectangle result = Rectangle.Empty;
            var boundsProperty = marker.Properties["bounds"];
            if (boundsProperty == null)
            {
                result = new Rectangle(new Point(xPos, 100), new Size(160, 160));
            }
            else
            {
                string[] info = boundsProperty.Value.Split(';');
                int w;
                int h;
                int y;
                if (int.TryParse(info[0], out w) && int.TryParse(info[1], out h) && int.TryParse(info[2], out y))
                {
                    result = new Rectangle(new Point(xPos, y), new Size(w, h));
                }
            }
            return result;
        }

        /// <summary>
        /// This field and the images below are public and writable, so any assignment changes them
        /// for the whole process.
        /// </summary>
        public static float DefaultOpacity = 0.6f;

        public static Image LockImage = Images.Locked_10;
        public static Image PencilImage = Images.Pencil_and_Document_16;
        public static Image PencilImageD = Images.Pencil_and_Document_Gray_16;
    }
}
