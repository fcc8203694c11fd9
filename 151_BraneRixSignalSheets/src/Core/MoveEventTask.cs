/*
 * Drags an event marker along the time axis inside a signal canvas, and vertically for image-type
 * markers, without touching the real marker until the drag ends. BeginTracking hides the source
 * marker and shows an editable copy as an orphan marker, and each KeepTracking recomputes that
 * copy's period, and its bounds or signal binding, from the pointer offset. While the pointer is
 * past either canvas edge, idle-time handlers scroll the time axis and re-run KeepTracking.
 * EndTracking writes the move into the workspace inside one transaction, and CancelTracking only
 * restores the display.
 */
using System;
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Core;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using BraneRix.UI.Core.Utils;

namespace BraneRix.SignalSheets.Core
{
    public class MoveEventTask : WorkspaceMouseTask
    {
        /// <summary>
        /// The marker being dragged; it stays unchanged throughout the drag and is compared with
        /// the copy in EndTracking.
        /// </summary>
        private Marker _sourceElement;
        /// <summary>
        /// Copy shown as an orphan marker while dragging; it can be replaced by a rebound marker
        /// when it crosses onto another signal.
        /// </summary>
        private Marker _trackingElement;

        /// <summary>
        /// Guards against subscribing the idle scroll handler more than once; each handler clears
        /// it before calling KeepTracking again.
        /// </summary>
        private bool _inIdleScroll = false;
        /// <summary>
        /// Axis start at drag start, so time scrolled by the idle handlers can be added to the
        /// marker offset.
        /// </summary>
        private DateTime _startAxisTime;
        private IEventTypes _markerTypes;


        public MoveEventTask(BraneRix.SignalSheets.Drawing.Canvas canvas, Marker source)
          : base(canvas)
        {
            _sourceElement = source;
        }

        public override void Dispose()
        {
            base.Dispose();
            _trackingElement = null;
            _sourceElement = null;
        }

        protected override bool BeginTracking()
        {
            // Cached once here so KeepTracking does not walk the workspace chain on every mouse
            // move.
            _markerTypes = RecordingSurface.Document.Workspace.Application.Events.Types;
            _startAxisTime = RecordingSurface.TimeAxis.Low;
            // The copy must exist before it is added as an orphan, and the source is hidden so
            // only the moving copy is drawn.
            _trackingElement = _sourceElement.Copy();
            RecordingSurface.MarkerLayer.HiddenMarker = _sourceElement;
            RecordingSurface.MarkerLayer.AddOrphanMarker(_trackingElement);
            return true;
        }

        protected override void KeepTracking()
        {
            SignalCanvas canvas = RecordingSurface;

            int currentPosX = CurrentPosition.X;
            // Clamping to 5 pixels beyond either edge stops the marker from following the pointer
            // far off-canvas, and keeps it positioned for the edge-scroll checks below.
            if (currentPosX < 0)
            {
                currentPosX = -5;
            }
            if (currentPosX > Document.SignalCanvas.Size.Width)
            {
                currentPosX = Document.SignalCanvas.Size.Width + 5;
            }
            System.Drawing.Point diff = new Point(currentPosX - StartPosition.X, CurrentPosition.Y - StartPosition.Y);

            Marker sourceMarker = _sourceElement;
            Marker trackingMarker = _trackingElement;
            // The tracking marker's type decides whether this is an image marker (moved vertically
            // by its bounds) or a signal marker (rebound to the slot under the pointer).
            IEventType et = _markerTypes[trackingMarker.Key.Type];

            canvas.MarkerLayer.RefreshMarker(trackingMarker);
            if (et.Properties.DisplayType == EventDisplayType.Image)
            {
                // Bounds are stored as "width;height;y" text.
                var prop = sourceMarker.Properties["bounds"];
                if (prop == null)
                {
                    // A type name containing "biocal" gets 160x60 default bounds, and any other
                    // type gets 160x160, both placed at the current pointer Y.
                    if (sourceMarker.Key.Type.ToString().ToLower().Contains("biocal"))
                    {
                        prop = MarkerProperty.CreateBounds(string.Format("{0};{1};{2}", 160, 60, StartPosition.Y + (CurrentPosition.Y - StartPosition.Y)));
                    }
                    else
                    {
                        prop = MarkerProperty.CreateBounds(string.Format("{0};{1};{2}", 160, 160, StartPosition.Y + (CurrentPosition.Y - StartPosition.Y)));
                    }
                }
                else
                {
                    // Cloned so that editing Value leaves the source marker's property untouched.
                    prop = prop.Clone();
                    var valueProps = prop.Value.Split(new[] { ';' });
                    var width = int.Parse(valueProps[0]);
                    var height = int.Parse(valueProps[1]);
                    var posY = int.Parse(valueProps[2]);
                    var shiftY = CurrentPosition.Y - StartPosition.Y;
                    // Clamps the new Y to the layer area, for example posY 300 with shift -400 and
                    // LayersStartPos 50 gives max(50, -100) = 50, and a note whose bottom would
                    // pass LayersBounds.Bottom is pulled up by the overflow.
                    var newPosY = Math.Max(RecordingSurface.LayersStartPos, posY + shiftY);
                    if (newPosY + height > RecordingSurface.LayersBounds.Bottom)
                        newPosY = RecordingSurface.LayersBounds.Bottom - height;
                    prop.Value = string.Format("{0};{1};{2}", width, height, newPosY);
                }
                trackingMarker.Properties.Add(new MarkerProperty(prop.Key, prop.Label, prop.Value));
            }
            else
            {
                // Markers with an empty Location are left unbound; others are rebuilt with the
                // type of the signal under the pointer when that signal differs.
                SignalView sv = canvas.SignalLayer.FindEnclosingSlot(CurrentPosition) as SignalView;
                if (sv != null)
                {
                    if (!trackingMarker.Key.Location.IsEmpty && !trackingMarker.Key.Location.Equals(sv.Signal.Info.Type))
                    {
                        // A new marker replaces the orphan, so _trackingElement must be updated
                        // too, or later passes and EndTracking would still use the detached one.
                        trackingMarker = new Marker(Marker.Detach(trackingMarker), sv.Signal.Info.Type);
                        RecordingSurface.MarkerLayer.ClearOrphanMarkers();
                        RecordingSurface.MarkerLayer.AddOrphanMarker(trackingMarker);
                        _trackingElement = trackingMarker;
                        canvas.FocusView = sv;
                    }
                }
            }
            // Example: with a 5 s pointer offset and an axis scrolled 2 s by the idle handlers,
            // the copy starts 7 s after the source.
            TimeSpan adjustAxis = RecordingSurface.TimeAxis.Low - _startAxisTime;
            trackingMarker.Period = new Period(sourceMarker.Period.From + canvas.TimeAxis.PixelToTimeSpan(diff.X) + adjustAxis
                , trackingMarker.Period.Duration = sourceMarker.Period.Duration);

            canvas.MarkerLayer.RefreshMarker(trackingMarker);
            if (!_inIdleScroll)
            {
                // Scrolling is triggered when the pointer's time offset exceeds the visible window
                // span on the right, or when the pointer is left of zero.
                if (canvas.TimeAxis.PixelToTimeSpan(currentPosX) > canvas.TimeAxis.WindowSpan)
                {
                    System.Windows.Forms.Application.Idle += new EventHandler(ScrollRight);
                    _inIdleScroll = true;
                }
                else if (currentPosX < 0)
                {
                    System.Windows.Forms.Application.Idle += new EventHandler(ScrollLeft);
                    _inIdleScroll = true;
                }
            }
        }

        /// <summary>
        /// Runs once per idle pass: it unsubscribes itself, moves the axis 5 pixels to the right,
        /// and re-runs KeepTracking, which subscribes again if the pointer is still past the edge.
        /// </summary>
        private void ScrollRight(Object sender, EventArgs e)
        {
            _inIdleScroll = false;
            // Removal with a new delegate works because delegates to the same method on the same
            // instance compare equal.
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollRight);
            RecordingSurface.TimeAxis.Low += RecordingSurface.TimeAxis.PixelToTimeSpan(5);
            KeepTracking();
        }

        private void ScrollLeft(Object sender, EventArgs e)
        {
            _inIdleScroll = false;
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollLeft);
            RecordingSurface.TimeAxis.Low += RecordingSurface.TimeAxis.PixelToTimeSpan(-5);
            KeepTracking();
        }

        /// <summary>
        /// Both idle handlers are removed first, so no scroll runs after the drag has been
        /// committed.
        /// </summary>
        protected override void EndTracking()
        {
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollRight);
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollLeft);
            Document.Workspace.ActionManager.BeginTransaction(Strings.MoveMarker, "");
            RecordingSurface.MarkerLayer.ClearOrphanMarkers();
            RecordingSurface.MarkerLayer.HiddenMarker = null;

            // Movability is checked on the source type; a type that cannot move still clears the
            // overlay and closes an empty transaction.
            IEventType eventType = RecordingSurface.Document.Workspace.Application.Events.Types[_sourceElement.Key.Type];

            if (eventType.Properties.CanMove)
            {
                RecordingSurface.MarkerLayer.ClearOrphanMarkers();
                RecordingSurface.MarkerLayer.HiddenMarker = null;

                try
                {
                    // An unchanged marker writes nothing; period events are moved by type and
                    // start time, and other events go through ScoreActionWrapper.Modify.
                    if (_sourceElement.CompareTo(_trackingElement) != 0)
                    {
                        if (eventType.IsPeriodEvent)
                        {
                            Document.Workspace.Periods.MovePeriodMarker(_sourceElement.Key.Type, _sourceElement.Period.From,
                              _trackingElement.Period.From);
                        }
                        else
                        {
                            ScoreActionWrapper.Modify(Document.Workspace, _sourceElement, _trackingElement);
                        }
                        
                        RecordingSurface.FocusMarker = _trackingElement;
                    }
                }
                catch (ArgumentException)
                {
                    /* same marker was moved */
                }
            }
            // The transaction is closed both after a write and after an ArgumentException is
            // swallowed.
            Document.Workspace.ActionManager.EndTransaction();
        }

        /// <summary>
        /// Only the copy was ever changed, so removing it and unhiding the source is enough to
        /// restore the view.
        /// </summary>
        protected override void CancelTracking()
        {
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollRight);
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollLeft);
            RecordingSurface.MarkerLayer.ClearOrphanMarkers();
            RecordingSurface.MarkerLayer.HiddenMarker = null;
        }

        /// <summary>
        /// Casts Canvas on every access, so this task works only on a SignalCanvas, and any other
        /// canvas throws InvalidCastException.
        /// </summary>
        protected SignalCanvas RecordingSurface
        {
            get
            {
                return (SignalCanvas)Canvas;
            }
        }
    }
}
