/*
 * Draws a strip on the recording canvas showing the markers of one scoring group over the period
 * visible on the time axis. The constructor opens a marker query for the group; each Draw shades
 * the strip, asks that query for markers in the axis range and draws every marker whose event type
 * is a scoring type. Narrow markers become solid blocks in the type's caption color, wider ones
 * are drawn in full by MarkerDrawing. The box reports the recording surface as its canvas and
 * shows the event-selection cursor on mouse move.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Drawing;
using Lorvitor.ScoringEngine.Core;
using BraneRix.SignalSheets.Drawing;
using BraneRix.SignalSheets.EventSeriesPlugin;
using BraneRix.UI.Forms.Core;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// The box's Bounds set where the strip sits; marker positions come from the surface's time
    /// axis.
    /// </summary>
    public class CompareScoringView : Box
    {
        private SignalCanvas _recordingSurface;
        private IMarkerQuery _markerPerspective;
        private IScoringGroup _scoringGroup;

        public CompareScoringView(SignalCanvas recordingSurface, IScoringGroup scoringGroup)
        {
            _recordingSurface = recordingSurface;
            _scoringGroup = scoringGroup;

            // The query is opened once here and reused by every Draw call.
            _markerPerspective = _recordingSurface.Document.Workspace.Recording.Scorings.Queries.Open(_scoringGroup);
        }

        public IScoringGroup ScoringGroup
        {
            get { return _scoringGroup; }
        }

        /// <summary>
        /// Draws nothing at all when no query could be opened.
        /// </summary>
        public override void Draw(DrawEventArgs args)
        {
            if (_markerPerspective != null)
            {
                ITimeAxis timeAxis = _recordingSurface.TimeAxis;

                {
                    // Alpha 70 gives a light translucent backing, so the surface below stays
                    // faintly visible.
                    using (Brush brush = new SolidBrush((Color.FromArgb(70, Color.WhiteSmoke))))
                    {
                        args.Canvas.FillRectangle(brush, Bounds);
                    }
                }

                DateTime markerLow = timeAxis.Low;
                DateTime markerHigh = timeAxis.High;

                RectangleF selectionRectangle = Bounds;
                selectionRectangle.Height -= 1;

                // Asks only for markers inside the axis range currently on screen.
                IFindResult result = _markerPerspective.Find(new Period(markerLow, markerHigh));
                IEventType eventType = null;
                MarkerKey markerKey = null;
                if (result != null)
                {
                    foreach (Marker marker in result.ToMarkers())
                    {
                        // The event type is looked up again only when the key changes, so a run of
                        // markers with matching keys shares one lookup.
                        if ((markerKey == null) || (!markerKey.IsMatch(marker.Key)))
                        {
                            eventType = Application.Events.Types[marker.Key.Type];
                            markerKey = marker.Key;
                        }

                        // Markers of non-scoring event types are skipped.
                        if (eventType.IsScoring)
                        {
                            // Converts the marker start to a pixel and subtracts the surface's
                            // scroll offset, giving an x within the visible canvas.
                            selectionRectangle.X = timeAxis.DateToPixel(marker.Period.From) - _recordingSurface.XLocation;
                            // The extra pixel keeps very short markers at least one pixel wide.
                            selectionRectangle.Width = timeAxis.TimeSpanToPixels(marker.Period.Duration) + 1;

                            // Below 55 pixels the marker is drawn as a plain block in the caption
                            // color; wider ones get the full marker drawing.
                            if (selectionRectangle.Width < 55)
                            {
                                using (Brush brush = new SolidBrush(eventType.Properties.CaptionColor))
                                {
                                    args.Canvas.FillRectangle(brush, selectionRectangle);
                                }
                            }
                            else
                            {
                                // Shifts the rectangle down 4 pixels for the full drawing; the
                                // next line but one shifts it back, since the rectangle is reused
                                // for later markers.
                                selectionRectangle.Y += 4;

                                MarkerDrawing.DrawMarker(
                                    marker,
                                    0.8f,
                                    double.NaN,
                                    string.Empty,
                                    eventType.Properties,
                                    Rectangle.Truncate(selectionRectangle),
                                    false,
                                    args.Canvas);
                                selectionRectangle.Y -= 4;
                            }
                        }
                    }
                }


                // Resets to the box bounds, because the loop changed X and Width.
                selectionRectangle = Bounds;
                selectionRectangle.Height -= 1;
                using (Pen pen = new Pen(Color.FromArgb(255, 255, 125)))
                {
                    args.Canvas.DrawLine(Pens.LightGray,
                        selectionRectangle.X,
                        selectionRectangle.Bottom - 1,
                        selectionRectangle.Width,
                        selectionRectangle.Bottom - 1);
                }
            }
        }

        /// <summary>
        /// Any mouse move over the strip switches to the event-selection cursor.
        /// </summary>
        public override void MouseMove(System.Drawing.Point location, MouseButtons whichButton)
        {
            Canvas.Cursor = SignalCanvas.EventSelectionCursor;
        }

        private IApplication Application
        {
            get { return _recordingSurface.Document.Workspace.Application; }
        }

        /// <summary>
        /// The box draws onto the recording surface, so the surface is reported as its canvas.
        /// </summary>
        public override Canvas Canvas
        {
            get { return _recordingSurface; }
        }
    }
}
