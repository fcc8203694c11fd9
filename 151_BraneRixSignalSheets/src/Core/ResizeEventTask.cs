/*
 * Resizes an event marker by dragging one of its edges or corners. Signal markers change their
 * period, and image markers (notes) change their stored "width;height;y" bounds. As with the
 * marker move task, the source is hidden and an editable copy is shown as an orphan marker.
 * KeepTracking rebuilds that copy from the source on every pass using the pointer offset and any
 * axis scroll, and idle handlers scroll the axis while the pointer is past an edge. EndTracking
 * commits the copy through ScoreActionWrapper.Modify in a transaction, and CancelTracking restores
 * the overlay and reselects the source.
 */
using System;
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Utils;

namespace BraneRix.SignalSheets.Core
{
    public class ResizeEventTask : WorkspaceMouseTask
    {
        private Marker _sourceElement;
        private Marker _trackingElement;
        /// <summary>
        /// Which edge or corner was grabbed; it picks both the KeepTracking branch and the size
        /// rule in UpdateNoteSize.
        /// </summary>
        private readonly EventHitPos _eventHitPos;

        private bool _inIdleScroll = false;
        private DateTime _startAxisTime;
        /// <summary>
        /// Event type table cached at drag start for the per-move display type lookup.
        /// </summary>
        private IEventTypes _markerTypes;

        public ResizeEventTask(BraneRix.SignalSheets.Drawing.Canvas canvas, Marker source, EventHitPos eventHitPos)
          : base(canvas)
        {
            _eventHitPos = eventHitPos;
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
            _markerTypes = RecordingSurface.Document.Workspace.Application.Events.Types;
            _startAxisTime = RecordingSurface.TimeAxis.Low;
            RecordingSurface.MarkerLayer.HiddenMarker = _sourceElement;
            _trackingElement = _sourceElement.Copy();
            RecordingSurface.MarkerLayer.AddOrphanMarker(_trackingElement);
            return true;
        }

        protected override void KeepTracking()
        {
            SignalCanvas canvas = RecordingSurface;
            int currentPosX = CurrentPosition.X;
            if (currentPosX < 0)
            {
                currentPosX = -5;
            }
            if (currentPosX > Document.SignalCanvas.Size.Width)
            {
                currentPosX = Document.SignalCanvas.Size.Width + 5;
            }

            System.Drawing.Point diff = new Point(currentPosX - StartPosition.X, CurrentPosition.Y - StartPosition.Y);
            TimeSpan diffTime = Document.TimeAxis.PixelToTimeSpan(diff.X);
            // Axis time scrolled since the drag began, added so that edges keep following the
            // pointer while the idle handlers scroll.
            TimeSpan adjustAxis = RecordingSurface.TimeAxis.Low - _startAxisTime;

            IEventType et = _markerTypes[_trackingElement.Key.Type];
            canvas.MarkerLayer.RefreshMarker(_trackingElement);
            // A marker with an "autosize" property is not resized here, though it is still
            // normalized and focused below.
            if (_trackingElement.Properties["autosize"] == null)
            {
                switch (_eventHitPos)
                {
                    case EventHitPos.ResizeLeft:
                        if (et.Properties.DisplayType == EventDisplayType.Image)
                            UpdateNoteSize(_trackingElement, _sourceElement, diff);
                        else
                            _trackingElement.Period = new Period(_sourceElement.Period.From + diffTime + adjustAxis
                                , _sourceElement.Period.Duration - diffTime - adjustAxis);
                        break;
                    case EventHitPos.ResizeRight:
                        if (et.Properties.DisplayType == EventDisplayType.Image)
                            UpdateNoteSize(_trackingElement, _sourceElement, diff);
                        else
                            _trackingElement.Period = new Period(_sourceElement.Period.From, _sourceElement.Period.To + diffTime + adjustAxis);
                        break;
                    // Vertical and corner handles only affect image markers; signal markers have
                    // no height to change.
                    case EventHitPos.ResizeBottom:
                    case EventHitPos.ResizeTop:
                    case EventHitPos.ResizeSE:
                        if (et.Properties.DisplayType == EventDisplayType.Image)
                            UpdateNoteSize(_trackingElement, _sourceElement, diff);
                        break;
                }
            }

            // Dragging one edge past the other can leave To before From; swapping them keeps the
            // period ordered.
            NormalizeMarkerTime(_trackingElement);
            canvas.FocusMarker = _trackingElement;
            if (canvas.MarkerTypeView != null)
                canvas.MarkerTypeView.Redraw();

            if (!_inIdleScroll)
            {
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
        /// Builds the copy's bounds from the source's bounds and the pointer offset; with no bounds
        /// property, a MinSize square is placed at the pointer Y.
        /// </summary>
        private void UpdateNoteSize(Marker trackingMarker, Marker sourceMarker, System.Drawing.Point diff)
        {
            var k = sourceMarker.Properties["bounds"];
            var n = sourceMarker.Properties["notes"];
            if (k == null)
            {
                k = MarkerProperty.CreateBounds(string.Format("{0};{1};{2}", StickyNoteVm.MinSize, StickyNoteVm.MinSize, StartPosition.Y + (CurrentPosition.Y - StartPosition.Y)));
            }
            else
            {
                k = k.Clone();
                var valueProps = k.Value.Split(new[] { ';' });
                var width = int.Parse(valueProps[0]);
                var height = int.Parse(valueProps[1]);
                var posY = int.Parse(valueProps[2]);
                if (_eventHitPos == EventHitPos.ResizeRight)
                {
                    width += diff.X;
                    width = Math.Max(StickyNoteVm.MinSize, width);
                }
                if (_eventHitPos == EventHitPos.ResizeLeft)
                {
                    // Width is clamped at MinSize, and the start time moves only by the width
                    // actually removed: width 200 with diff.X 50 gives 150, so From moves 50
                    // pixels of time later.
                    var newWidth = Math.Max(StickyNoteVm.MinSize, width - diff.X);
                    var greaterDiffX = width - newWidth;
                    trackingMarker.Period = new Period(sourceMarker.Period.From + RecordingSurface.TimeAxis.PixelToTimeSpan(greaterDiffX), trackingMarker.Period.To);
                    width = newWidth;
                }
                if (_eventHitPos == EventHitPos.ResizeTop)
                {
                    /* move up a little means we have to increase height length on top side */
                    var newHeight = Math.Max(StickyNoteVm.MinSize, height - diff.Y);
                    // Applied only when the note grows upward: height 100 with diff.Y -30 gives
                    // 130 and raises posY by 30, while dragging the top edge down leaves the
                    // bounds unchanged.
                    var greaterDiffY = height - newHeight;
                    if (greaterDiffY < 0)
                    {
                        posY += greaterDiffY;
                        height = newHeight;
                    }
                }
                if (_eventHitPos == EventHitPos.ResizeBottom)
                {
                    height += diff.Y;
                    height = Math.Max(StickyNoteVm.MinSize, height);
                }
                if (_eventHitPos == EventHitPos.ResizeSE)
                {
                    height += diff.Y;
                    height = Math.Max(StickyNoteVm.MinSize, height);

                    width += diff.X;
                    width = Math.Max(StickyNoteVm.MinSize, width);
                }
                height = Math.Max(StickyNoteVm.MinSize, height);
                var note = string.Empty;
                if (n != null)
                    note = n.Value;
                // The stored size is whatever StickyNoteVm reports after UpdateSize with the note
                // text, so it can differ from the dragged width and height.
                var calc_bounds = new StickyNoteVm(new System.Drawing.Rectangle(0, 0, width, height), false);
                calc_bounds.UpdateSize(note);
                k.Value = string.Format("{0};{1};{2}", calc_bounds.Width, calc_bounds.Height, posY);
            }
            trackingMarker.Properties.Add(new MarkerProperty(k.Key, k.Label, k.Value));
        }

        /// <summary>
        /// Swaps the ends when To is before From.
        /// </summary>
        private void NormalizeMarkerTime(Marker marker)
        {
            if (marker.Period.To < marker.Period.From)
                marker.Period = new Period(marker.Period.To, marker.Period.From);
        }

        protected override void EndTracking()
        {
            // Handlers removed first, so no scroll can re-run KeepTracking after the overlay is
            // cleared.
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollRight);
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollLeft);
            RecordingSurface.MarkerLayer.ClearOrphanMarkers();
            RecordingSurface.MarkerLayer.HiddenMarker = null;

            try
            {
                // An ArgumentException from Modify is taken to mean nothing changed; the
                // transaction is still closed.
                Document.Workspace.ActionManager.BeginTransaction(Strings.ResizeMarker, "");
                try
                {
                    // Unlike the move task, this commits without first comparing the source and
                    // the copy.
                    ScoreActionWrapper.Modify(Document.Workspace, _sourceElement, _trackingElement);
                }
                finally
                {
                    Document.Workspace.ActionManager.EndTransaction();
                }
            }
            catch (ArgumentException)
            {
            }
        }

        protected override void CancelTracking()
        {
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollRight);
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollLeft);
            RecordingSurface.MarkerLayer.ClearOrphanMarkers();
            RecordingSurface.MarkerLayer.HiddenMarker = null;

            try
            {
                if (_trackingElement != null)
                {
                    // Asks Modify to turn the tracking copy back into the source; an unchanged
                    // marker raises the ArgumentException swallowed below.
                    ScoreActionWrapper.Modify(Document.Workspace, _trackingElement, _sourceElement);
                }
            }
            catch (ArgumentException)
            {
                /* we ended where we started */
            }
            // The source marker is reselected after the cancel.
            RecordingSurface.Document.SelectedMarker = _sourceElement;

        }

        protected SignalCanvas RecordingSurface
        {
            get
            {
                return (SignalCanvas)Canvas;
            }
        }

        /// <summary>
        /// Self-removing idle handler: it scrolls the axis 5 pixels and recomputes the resize,
        /// which re-subscribes while the pointer stays past the edge.
        /// </summary>
        private void ScrollRight(Object sender, EventArgs e)
        {
            _inIdleScroll = false;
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
    }
}
