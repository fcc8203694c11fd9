/*
 * Draws a hypnogram-style step plot for one event group. Each type of the group gets its own row
 * and the markers are drawn as a line stepping between rows along the sheet's time axis. The
 * active scoring set is taken when the view gets its parent, and the group comes from saved
 * properties with a fallback to a default setting. Choosing a group discards the current
 * HypnogramMarkers and builds a new one. The new one is either computed at once or obtained from a
 * shared cache and run in the background; when it stops, the work-done service is notified and
 * WorkDone redraws. Draw lays out grid, markers, time ticks and border in that order, and DrawAxis
 * draws one label per row beside the plot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Core;

namespace BraneRix.SignalSheets.Core
{
    public class PositionView : SheetView, IWorkDone
    {
        /// <summary>
        /// Name of the selected group, saved under "Type" and kept empty when no group is set.
        /// </summary>
        string _scoringGroupID;
        IEventGroup? _markerGroup;
        /// <summary>
        /// Computed step entries for the current group and markers; null until a group is set and
        /// after ResetMarkers.
        /// </summary>
        HypnogramMarkers _hypnoMarkers;
        IMarkers? _markers;

        public PositionView()
        {
            _scoringGroupID = string.Empty;

            Label = Strings.Hypnogram;
        }

        /// <inheritdoc />
        public override void Draw(System.Drawing.Graphics canvas, System.Drawing.RectangleF bounds)
        {
            Padding padding = ContentPadding;
            bounds.Y += padding.Top;
            bounds.Height -= padding.Top + padding.Bottom;

            if (DrawAxisGrid)
            {
                TimeAxis.DrawGrid(canvas, Rectangle.Truncate(bounds), SignalSheet.Colors.MajorGridColor);
            }

            DrawHypnoMarkers(canvas, bounds);

            canvas.SmoothingMode = SmoothingMode.AntiAlias;

            if (DrawTimeAxis)
            {
                using (Font f = new Font("Tahoma", 7.5f))
                {
                    TimeAxis.DrawTicks(canvas, Rectangle.Truncate(bounds), f, Color.White, false, false);
                }
            }

            if (DrawBorder)
            {
                using (Pen p = new Pen(SignalSheet.Colors.ViewBorderColor))
                {
                    canvas.DrawRectangle(p, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                }
            }

            canvas.SmoothingMode = SmoothingMode.Default;
        }

        /// <inheritdoc />
        public override void SaveProperties(PropertyBag bag)
        {
            bag["Type"] = _scoringGroupID;
        }

        /// <inheritdoc />
        public override void RestoreProperties(PropertyBag bag)
        {
            if (bag.ValueExists("Type"))
            {
                // An unknown saved group name falls back to the "DefaultMarkerGroup" setting. If
                // that is not found either, SetScoringGroup receives null and clears the view.
                var group = (string) bag["Type"];
                var markerGroup = SignalSheet.Workspace.Application.Events.Groups[group];
                if (markerGroup == null)
                {
                    group = SignalSheet.Workspace.Application.Settings.GetStringValue(
                        "DefaultMarkerGroup",
                        Constants.Settings.DefaultMarkerGroup);
                    markerGroup = SignalSheet.Workspace.Application.Events.Groups[group];

                }

                SetScoringGroup(markerGroup);
            }
        }

        /// <summary>
        /// Returns the row index counted from the bottom. With 4 types, the first type gives 4 and
        /// the last gives 1; a type not in the group leaves pos at 4 and gives 0, which is drawn
        /// one row below the bottom row.
        /// </summary>
        private int GetMarkerTypeIndex(MarkerType type)
        {
            int pos = 0;

            foreach (var markerType in _markerGroup.Types)
            {
                if (markerType.Type.IsTheSameTypeAs(type))
                {
                    break;
                }

                ++pos;
            }

            return _markerGroup.Types.Length - pos;
        }

        public override void MouseMove(Point location, MouseButtons whichButton)
        {
            SignalCanvas.Cursor = Cursors.Hand;
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            ResetMarkers();
        }

        /// <inheritdoc />
        public override void ParentSet()
        {
            // Takes the active scoring set of the current recording, then rebuilds the step data
            // and redraws.
            SetMarkers(SignalSheet.Workspace.Recording.Scorings.Active);
        }
        
        private void SetMarkers(IMarkers markers)
        {
            _markers = markers;

            // The old step data is released before new data is created, so a group switch never
            // leaves two instances subscribed to Stopped.
            ResetMarkers();
            CreateHypnoMarkers();

            Redraw();
        }

        /// <summary>
        /// Completion of background work is routed through the workspace's INotifyAsynchWorkDone
        /// service, which passes this view as the IWorkDone target; WorkDone then redraws.
        /// </summary>
        private void OnMarkersStopped(object? sender, EventArgs e)
        {
            ((INotifyAsynchWorkDone)SignalSheet.Workspace.GetService(typeof(INotifyAsynchWorkDone))).NotifyWorkDone(this, null);
        }

        /// <inheritdoc />
        public override int DrawAxis(Graphics canvas, System.Drawing.Rectangle axisBounds, bool uiRendering)
        {
            // The 3-pixel inset on top and bottom matches the one in DrawHypnoMarkers, so labels
            // line up with the plotted rows.
            axisBounds.Y += 3;
            axisBounds.Height -= 6;
            int width = 0;

            if (_markerGroup != null)
            {
                int count = _markerGroup.Types.Length;
                // Rows are spread evenly between top and bottom, with the first and last rows on
                // the edges. For example, a 100-pixel axis with 5 types gives 25 pixels per row.
                float lineSpacing = (float)axisBounds.Height / (count - 1);

                // Labels are drawn only when rows are at least 8 pixels apart; otherwise the
                // method returns a width of 0.
                if (lineSpacing >= 8)
                {
                    using (Font font = new Font("Tahoma", 7, FontStyle.Regular))
                    {
                        StringFormat format = new StringFormat();
                        format.Alignment = StringAlignment.Far;
                        format.LineAlignment = StringAlignment.Near;

                        IEventType[] types = _markerGroup.Types;
                        for (int index = 0; index < count; index++)
                        {
                            // Index 0 takes the last type and places it at the bottom, the same
                            // ordering GetMarkerTypeIndex gives the plot.
                            IEventType type = types[count - index - 1];
                            RectangleF bounds = axisBounds;
                            bounds.X = axisBounds.X;
                            bounds.Width = axisBounds.Width;
                            bounds.Y = axisBounds.Bottom - lineSpacing * index;
                            bounds.Y -= font.Height / 2;
                            bounds.Height = font.Height;

                            string label = type.Properties.Label;
                            // Default to using the marker type name 
                            if (string.IsNullOrEmpty(label) == true)
                            {
                                label = type.Type.ToString();
                            }


                            // The returned width is that of the widest label measured.
                            width = Math.Max(width, (int)canvas.MeasureString(label, font).Width);

                            // The text box is narrowed by 5 pixels so the right-aligned label
                            // leaves room for the 4-pixel tick line drawn at the row's height.
                            bounds.Width -= 5;
                            TextFormatFlags flags = TextFormatFlags.Right | TextFormatFlags.PreserveGraphicsTranslateTransform;
                            TextRenderer.DrawText(canvas, label, font, Rectangle.Truncate(bounds), Color.Black, Color.Empty, flags);
                            bounds.Width += 5;

                            canvas.DrawLine(Pens.LightGray, new PointF(bounds.Right - 4, bounds.Y + bounds.Height / 2), new PointF(bounds.Right, bounds.Y + bounds.Height / 2));
                        }

                        format.Dispose();
                    }
                }
            }

            return width;
        }

        public override IEventGroup MarkerGroup { get { return _markerGroup; } }
        
        private void ResetMarkers()
        {
            if(_hypnoMarkers != null)
            {
                // The instance is disposed or returned to the cache according to the same
                // CanCalculateInBackground test that chose how it was created.
                if (!SignalSheet.CanCalculateInBackground)
                    _hypnoMarkers.Dispose();
                else
                    HypnoMarkersCache.Release(_hypnoMarkers);

                // _hypnoMarkers is set to null, so a later Draw or reset does not use the released
                // instance.
                _hypnoMarkers.Stopped -= OnMarkersStopped;
                _hypnoMarkers = null;
            }
        }

        private void CreateHypnoMarkers()
        {
            if (_markerGroup != null)
            {
                if (SignalSheet.CanCalculateInBackground)
                {
                    // The background path gets its instance from the shared cache and starts it;
                    // drawing can then begin while it is still working.
                    _hypnoMarkers = HypnoMarkersCache.Create(_markers, _markerGroup);
                    _hypnoMarkers.Start();
                    _hypnoMarkers.Stopped += OnMarkersStopped;
                }
                else
                {
                    _hypnoMarkers = new HypnogramMarkers(_markerGroup, _markers, false);
                    // The synchronous path calculates the whole hypnogram at once and redraws
                    // straight away.
                    _hypnoMarkers.CalculateHypnogram();
                    _hypnoMarkers.Stopped += OnMarkersStopped;

                    Redraw();
                }
            }
        }

        private void SetScoringGroup(IEventGroup group)
        {
            if(group == null)
            {
                // A null group clears the name, group and label and drops the step data without
                // creating new data.
                _scoringGroupID = string.Empty;
                _markerGroup = null;
                Label = string.Empty;

                ResetMarkers();
            }
            else
            {
                _scoringGroupID = group.Name;
                _markerGroup = group;
                Label = group.Label;
                // A group with an empty label is shown under its name instead.
                if (Label == string.Empty)
                {
                    Label = group.Name;
                }

                ResetMarkers();
                CreateHypnoMarkers();
            }

            Redraw();
        }
        
        /// <inheritdoc />
        public void WorkDone(object workItem)
        {
            Redraw();
        }
        
        private void DrawHypnoMarkers(Graphics canvas, RectangleF bounds)
        {
            Rectangle ibounds = Rectangle.Truncate(bounds);
            ibounds.Y += 3;
            ibounds.Height -= 6;

            // The current clip is saved and restored at the end, so other views drawn on the same
            // canvas are unaffected.
            Region prevClip = canvas.Clip;
            canvas.SetClip(bounds, CombineMode.Intersect);

            float lastDrawnY = 0;
            float thisDrawnY = 0;

            if (_hypnoMarkers != null)
            {
                // Entries are drawn while the background calculation is still running, so partial
                // results appear; "no markers" text is shown only for an empty, finished result on
                // an overview sheet.
                if (!_hypnoMarkers.IsEmpty || _hypnoMarkers.IsWorking)
                {
                    using (Pen p = new Pen(Color.Black, 0))
                    {
                        IEventGroup group = MarkerGroup;
                        ITimeAxis timeAxis = TimeAxis;
                        double lineSpacing = (double)(ibounds.Height) / (group.Types.Length - 1);

                        // Entry positions are shifted by the pixel of the axis' low end so that
                        // the visible window starts at ibounds.X.
                        float pixelLow = timeAxis.DateToPixel(timeAxis.Low);

                        IEventType lastEventType = null; 

                        int pos = 0;
                        // Caches each classification's row index and event type for the duration
                        // of this draw, so the group scan and type lookup run once per
                        // classification.
                        Dictionary<string, Pair<int, IEventType>> eventTypeFromClassDict = new Dictionary<string, Pair<int, IEventType>>();
                        while (pos < _hypnoMarkers.ItemCount)
                        {
                            var entry = _hypnoMarkers.GetEntry(pos);
                            DateTime from = entry.From;
                            DateTime to = from + entry.Duration;
                            MarkerType type = entry.Type;

                            ++pos;

                            float x = timeAxis.DateToPixel(from) + ibounds.X - pixelLow;
                            float right = timeAxis.DateToPixel(to) + ibounds.X - pixelLow;

                            // Entries that end left of the plot are skipped, and the loop stops at
                            // the first entry that starts past the right edge.
                            if (right >= ibounds.X)
                            {
                                if (x > ibounds.Right)
                                    break;

                                int type_position;
                                IEventType eventType;

                                Pair<int,IEventType> typeIndexAndEventType;
                                if (!eventTypeFromClassDict.TryGetValue((string)type.Classification, out typeIndexAndEventType))
                                {
                                    type_position = GetMarkerTypeIndex(type);
                                    eventType = SignalSheet.Workspace.Application.Events.Types[type];
                                    typeIndexAndEventType = new Pair<int, IEventType>(type_position, eventType);

                                    try
                                    {
                                        eventTypeFromClassDict.Add((string)type.Classification, typeIndexAndEventType);
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    type_position = typeIndexAndEventType.First;
                                    eventType = typeIndexAndEventType.Second;
                                }

                                if (right < 0 || x > ibounds.Right)
                                {
                                    lastEventType = eventType;
                                }
                                else if ((eventType != null && eventType.IsScoring) || eventType.Properties.DrawAsMark)
                                {
                                    RectangleF markerRect = Rectangle.Empty;

                                    markerRect.X += (float)timeAxis.DateToPixel(from) + ibounds.X;
                                    markerRect.Width = (float)timeAxis.DateToPixel(to) - (float)timeAxis.DateToPixel(from);
                                    // Rows sit (position - 1) row spacings above the bottom. For
                                    // example, with 25-pixel spacing, position 3 is 50 pixels
                                    // above the bottom and position 1 lies on it.
                                    markerRect.Y = ibounds.Bottom - (float)(((type_position - 1) * lineSpacing));
                                    markerRect.Height = 2;

                                    markerRect.X -= pixelLow;

                                    using (SolidBrush brush = new SolidBrush(eventType.Properties.BackgroundColor))
                                    {
                                        canvas.FillRectangle(brush, Rectangle.Truncate(markerRect));
                                    }

                                    if (lastEventType != null && lastEventType.Properties.DrawAccented)
                                    {
                                        using (Pen ap = new Pen(lastEventType.Properties.AccentedColor, 2))
                                        {
                                            canvas.SmoothingMode = SmoothingMode.AntiAlias;
                                            canvas.DrawLine(ap, x, ibounds.Bottom - thisDrawnY, right, ibounds.Bottom - thisDrawnY);
                                            canvas.SmoothingMode = SmoothingMode.Default;
                                        }
                                    }
                                    else
                                    {
                                        canvas.DrawLine(p, x, ibounds.Bottom - thisDrawnY, right, ibounds.Bottom - thisDrawnY);
                                    }
                                }
                                else
                                {
                                    // For a normal stage, a vertical line joins the previous level
                                    // to this type's level at the entry's start, then a horizontal
                                    // line runs to its end. This type becomes the previous type
                                    // for accenting the next mark.
                                    lastDrawnY = thisDrawnY;
                                    thisDrawnY = (float)(((type_position - 1) * lineSpacing));

                                    canvas.DrawLine(p, x, ibounds.Bottom - thisDrawnY, x, ibounds.Bottom - lastDrawnY);

                                    if (eventType.Properties.DrawAccented)
                                    {
                                        using (Pen ap = new Pen(eventType.Properties.AccentedColor, 2))
                                        {
                                            canvas.SmoothingMode = SmoothingMode.AntiAlias;
                                            canvas.DrawLine(ap, x, ibounds.Bottom - thisDrawnY, right, ibounds.Bottom - thisDrawnY);
                                            canvas.SmoothingMode = SmoothingMode.Default;
                                        }
                                    }
                                    else
                                    {
                                        canvas.DrawLine(p, x, ibounds.Bottom - thisDrawnY, right, ibounds.Bottom - thisDrawnY);
                                    }

                                    lastEventType = eventType;
                                }
                            }
                        }

                        p.Dispose();
                    }
                }
                else if (SignalSheet.IsOverviewSheet)
                {
                    using (StringFormat f = new StringFormat(StringFormat.GenericTypographic))
                    {
                        f.Alignment = StringAlignment.Center;
                        f.LineAlignment = StringAlignment.Center;
                        using (Font font = new Font("Tahoma", 10, FontStyle.Bold))
                        {
                            if (_markerGroup != null)
                            {
                                // An empty result on an overview sheet shows a centered message
                                // naming the group, or a generic events text when no group is set.
                                canvas.DrawString(string.Format(Strings.NoMarkerOfTypeAvailable, _markerGroup.Label), font, Brushes.LightGray, bounds, f);
                            }
                            else
                            {
                                canvas.DrawString(Strings.Events, font, Brushes.Gray, bounds, f);
                            }
                        }
                    }
                }
            }

            canvas.Clip = prevClip;
            prevClip.Dispose();
        }

    }
}
