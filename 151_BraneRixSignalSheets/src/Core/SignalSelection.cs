/*
 * Creates an overlay box over one time view, or over the whole group that view belongs to. It
 * passes mouse input through to the view below, draws a hover frame and supports single-click
 * scoring. Its bounds follow the view or group through an event subscription chosen in the
 * constructor and removed in Dispose. The last mouse x recorded by MouseMove feeds
 * SingleClickMarker, a preview marker centered at that time. Draw paints that preview, and
 * ButtonUp turns it into a scoring action when the press began in this box. Presses near the top
 * or bottom edge start resize tasks instead.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ScriptParserFW;
using Lorvitor.ParameterCatalog.Configuration;
using Lorvitor.ParameterCatalog;
using BraneRix.SignalSheets.Commands;
using BraneRix.SignalSheets.Drawing;
using Lorvitor.CommonStrings;
using Lorvitor.EventEditor.Filtering;
using Lorvitor.SoundEditor.Filtering;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Properties;
using Lorvitor.SoundEditor;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Core;

namespace BraneRix.SignalSheets.Core
{
    public class SignalSelection : Box
    {
        /// <summary>
        /// The wrapped view; CreateMouseTask replaces it with the canvas focus view.
        /// </summary>
        private TimeView _sheetView;
        /// <summary>
        /// Pixel x of the last mouse move; -1 means no position, which makes SingleClickMarker
        /// return null.
        /// </summary>
        private int _lastMousePos = -1;
        private bool _mouseInside;
        /// <summary>
        /// Set on ButtonDown and cleared at the end of ButtonUp, so scoring only follows a press
        /// that started in this box.
        /// </summary>
        private bool _buttonDownInView = false;
        private DateTime? _dragMark;
        /// <summary>
        /// Subscribes to group changes for a grouped view, or to the view's own bounds changes
        /// otherwise, and then computes the initial bounds.
        /// </summary>
        public SignalSelection(TimeView traceView)
        {
            _sheetView = traceView;
            if (_sheetView.SignalGroup != null)
            {
                _sheetView.SignalGroup.GroupChanged += _sheetGroup_GroupBoundsChanged;
            }
            else
            {
                _sheetView.OnBoundsChanged += OnTraceBoundsChanged;
            }
            SetupBrushes();
            RecalculateBounds();
        }

        void _sheetGroup_GroupBoundsChanged(object sender, EventArgs e)
        {
            RecalculateBounds();
        }
        void OnTraceBoundsChanged(object sender, EventArgs e)
        {
            RecalculateBounds();
        }

        /// <summary>
        /// Unsubscribes by testing SignalGroup again, mirroring the constructor's choice.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _dragMark = null;
            if (_sheetView.SignalGroup != null)
            {
                _sheetView.SignalGroup.GroupChanged -= _sheetGroup_GroupBoundsChanged;
            }
            else
            {
                _sheetView.OnBoundsChanged -= OnTraceBoundsChanged;
            }
        }

        public TimeView SelectedView
        {
            get { return _sheetView; }
        }

        /// <summary>
        /// In a group, the press goes to the member SignalView under the point, which also becomes
        /// the canvas focus view; otherwise, or when no member contains the point, it goes to the
        /// wrapped view.
        /// </summary>
        public override void ButtonDown(Point location, MouseButtons whichButton, int clickCount)
        {
            _buttonDownInView = true;
            if (_sheetView.SignalGroup != null)
            {
                var canvas = (SignalCanvas) Canvas;
                foreach (ISheetView view in _sheetView.SignalGroup.GroupedViews)
                {
                    if (view.Bounds.Contains(location) && view is TimeView && view is SignalView)
                    {
                        _sheetView.StudyCanvas.FocusView = (TimeView) view;
                        (_sheetView.StudyCanvas.FocusView).ButtonDown(location, whichButton, clickCount);
                        return;
                    }
                }
            }
            _sheetView.ButtonDown(location, whichButton, clickCount);
        }

        /// <summary>
        /// The fill and frame are skipped when printing or when the sheet is bordered. The frame's
        /// alpha is 30, rising to 115 while the mouse is inside. The single-click preview is drawn
        /// regardless of printing, as long as no hover marker exists.
        /// </summary>
        public override void Draw(DrawEventArgs args)
        {
            if (!args.Printing)
            {
                if (_sheetView.SignalSheet.IsBordered == false)
                {
                    var bounds = Bounds;

                    if (RenderFill)
                    {
                        using (Brush brush = Fill.ToBrush(bounds, Opacity))
                        {
                            args.Canvas.FillRectangle(brush, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                        }
                    }

                    int gray = 30;
                    if (_mouseInside)
                        gray = 115;
                    using (Pen borderPen = new Pen(Color.FromArgb(gray, Color.CornflowerBlue)))
                    {
                        args.Canvas.DrawRectangle(borderPen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                    }
                }
                // Draws two small triangles on the one-pixel column of the drag mark, only while
                // no mouse task is running. The top one has its base at Y and points down 5 px;
                // the bottom one has its base at Bottom and points up 7 px.
                if (this._dragMark != null && Canvas.Display.CurrentMouseTask == null)
                {
                    // draw date stamp arrows
                    Rectangle bounds = DragMarkBounds;
                    // Shrinks the column by one pixel at the top and at the bottom, so the
                    // triangle bases sit just inside the box.
                    bounds.Inflate(0, -1);

                    args.Canvas.SmoothingMode = SmoothingMode.AntiAlias;
                    using (Pen borderPen = new Pen(Color.FromArgb(32, Color.Black)))
                    using (Brush brush = new SolidBrush(Color.FromArgb(20, Color.Black)))
                    {
                        var arrowSize = 4;
                        args.Canvas.FillPolygon(brush, new[] {
                                new PointF(bounds.X - arrowSize, bounds.Y),
                                new PointF(bounds.X + arrowSize, bounds.Y),
                                new PointF(bounds.X, bounds.Y + 5)
                        });
                        args.Canvas.DrawPolygon(borderPen, new[] {
                                new PointF(bounds.X - arrowSize, bounds.Y),
                                new PointF(bounds.X + arrowSize, bounds.Y),
                                new PointF(bounds.X, bounds.Y + 5)
                        });
                        args.Canvas.FillPolygon(brush, new[] {
                                new PointF(bounds.X - arrowSize, bounds.Bottom),
                                new PointF(bounds.X + arrowSize, bounds.Bottom),
                                new PointF(bounds.X, bounds.Bottom - 2 - 5)
                        });
                        args.Canvas.DrawPolygon(borderPen, new[] {
                                new PointF(bounds.X - arrowSize, bounds.Bottom),
                                new PointF(bounds.X + arrowSize, bounds.Bottom),
                                new PointF(bounds.X, bounds.Bottom - 2 - 5)
                        });
                    }
                    args.Canvas.SmoothingMode = SmoothingMode.Default;
                }
            }            
            var view = _sheetView as SignalView;
            if (_sheetView.SignalSheet.HoverMarker == null)
            {
                Marker singleClickMarker = SingleClickMarker;
                if (view != null && view.SignalSheet.SingleClickScoring && singleClickMarker != null)
                {
                    // The preview takes its drawing properties from the view's default marker
                    // type.
                    IEventType eventType = view.MarkerTypes.Types[view.DefaultMarkerType];
                    Rectangle b = view.GetMarkerBounds(singleClickMarker, args.Canvas);
                    MarkerDrawing.DrawMarker(singleClickMarker, 1f, Double.NaN, string.Empty, eventType.Properties, Rectangle.Truncate(b), true, args.Canvas);
                }   
            }
        }


        /// <summary>
        /// Widened by one pixel on each side, so repaint areas also cover the frame stroke on the
        /// box's side edges.
        /// </summary>
        public override Rectangle PixelBounds
        {
            get
            {
                var pixelBounds = base.PixelBounds;
                pixelBounds.Inflate(1, 0);
                return pixelBounds;
            }
        }

        /// <summary>
        /// A right click opens a context menu filled by the view. It is placed 2 px right of and
        /// below the click, with the y reduced by StudyCanvas.YLocation. Any other button goes to
        /// the view first, and may then score the preview marker.
        /// </summary>
        public override void ButtonUp(Point location, MouseButtons whichButton)
        {
            if (whichButton == MouseButtons.Right)
            {
                Point screenLocation = Point.Truncate(location);
                ContextMenuStrip contextMenu = new ContextMenuStrip();
                _sheetView.PopulateContextMenu(contextMenu, location);

                if (Canvas.Container != null)
                {
                    Canvas.Container.Cursor = Cursors.Arrow;
                }
                contextMenu.Show(Canvas.Container, new Point(screenLocation.X + 2, screenLocation.Y - _sheetView.StudyCanvas.YLocation + 2));
            }
            else
            {
                _sheetView.ButtonUp(location, whichButton);
                // Scoring is skipped when a marker has focus, when the press did not start here,
                // or when a mouse task is active.
                if (_sheetView.SignalSheet.SignalCanvas.FocusMarker == null)
                {
                    if (_buttonDownInView)
                    {
                        // If the user didn't just click on a marker
                        Marker singleClickMarker = SingleClickMarker;
                        if (Canvas.Display.CurrentMouseTask == null && singleClickMarker != null)
                        {
                            ScoreSingleClickMarker(singleClickMarker);
                        }
                    }
                }
            }
            _buttonDownInView = false;
        }

        /// <summary>
        /// CancelNextSingleClickEvent swallows exactly one scoring and is then reset. Otherwise the
        /// marker is added through ScoreActionWrapper, and the marker type view is refreshed if the
        /// canvas shows one.
        /// </summary>
        private void ScoreSingleClickMarker(Marker marker)
        {
            if (CancelNextSingleClickEvent)
            {
                CancelNextSingleClickEvent = false;
                return;
            }
            ISignalView signalView = _sheetView as ISignalView;
            if (signalView != null)
            {
                ScoreActionWrapper.Add(signalView.SignalSheet.Workspace, marker);
                SignalCanvas canvas = Canvas as SignalCanvas;
                if (canvas != null && canvas.MarkerTypeView != null)
                {
                    canvas.UpdateMarkerTypeView();
                }
            }
        }

        /// <summary>
        /// Points within 3 px of the top or bottom edge start a group or single-view resize, unless
        /// the layout is locked. All other points are delegated to the focus view, which _sheetView
        /// now refers to.
        /// </summary>
        public override MouseTask CreateMouseTask(Point location, MouseButtons whichButton)
        {
            _sheetView = _sheetView.StudyCanvas.FocusView;
            var bounds = Bounds;
            if (location.Y < bounds.Top + 3 || location.Y > bounds.Bottom - 3)
            {
                if (!(_sheetView.StudyCanvas.Document.LockLayout))
                {
                    if (_sheetView.SignalGroup != null)
                        return new ResizeSignalGroupTask(Canvas, _sheetView);
                    return new ResizeSignalTask(Canvas, _sheetView);
                }
            }
            return _sheetView.CreateMouseTask(location, whichButton);
        }

        /// <summary>
        /// Uses the union of all group members' bounds, or the view's own bounds, inflated 2 px
        /// horizontally and 3 px vertically. A view at (0, 100) sized 500×80 gives a box at (-2,
        /// 97) sized 504×86.
        /// </summary>
        void RecalculateBounds()
        {
            if (_sheetView.SignalGroup != null)
            {
                Rectangle bounds = Rectangle.Empty;
                foreach (ISheetView timeView in _sheetView.SignalGroup.GroupedViews)
                {
                    if (bounds.IsEmpty)
                    {
                        bounds = timeView.Bounds;
                    }
                    else
                    {
                        bounds = Rectangle.Union(bounds, timeView.Bounds);
                    }
                }
                bounds.Inflate(2, 3);
                this.Bounds = bounds;
            }
            else
            {

                Rectangle bounds = _sheetView.Bounds;
                bounds.Inflate(2, 3);
                this.Bounds = bounds;
            }
        }

        /// <summary>
        /// Bordered views are never hit. Otherwise a point up to 2 px outside the box still hits,
        /// which is 5 px above or below the view itself.
        /// </summary>
        public override bool HitTest(Point location)
        {
            if (_sheetView.IsBordered)
            {
                return false;
            }
            Rectangle hitBounds = Bounds;
            hitBounds.Inflate(2, 2);
            if (hitBounds.Contains(location))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Stores the x for the preview marker. Within 1 px of the top or bottom edge it shows a
        /// resize cursor; elsewhere it forwards the move to the view. It redraws on every move in
        /// single-click mode so the preview follows the mouse.
        /// </summary>
        public override void MouseMove(Point location, MouseButtons whichButton)
        {
            _lastMousePos = location.X;
            if (!_sheetView.SignalSheet.LockLayout && _sheetView.SignalSheet.HoverMarker == null)
            {
                Rectangle bounds = Bounds;
                if (location.Y < bounds.Top + 1)
                {
                    Canvas.Cursor = Cursors.SizeNS;
                    DragMark = null;
                }
                else if (location.Y > bounds.Bottom - 1)
                {
                    Canvas.Cursor = Cursors.SizeNS;
                    DragMark = null;
                }
                else
                {
                    _sheetView.MouseMove(location, whichButton);
                    DragMark = _sheetView.TimeAxis.Low + _sheetView.TimeAxis.PixelToTimeSpan(location.X);
                }
            }

            if (_sheetView.SignalSheet.SingleClickScoring)
                Redraw();

        }

        public DateTime? DragMark
        {
            get { return null; }
            set
            { }
        }


        public override BraneRix.SignalSheets.Drawing.View MouseEnter(Point location)
        {
            MouseInside = true;
            return base.MouseEnter(location);
        }

        /// <summary>
        /// Forwards the leave to the view and removes the single-click preview.
        /// </summary>
        public override void MouseLeave()
        {
            MouseInside = false;
            DragMark = null;
            base.MouseLeave();
            _sheetView.MouseLeave();
            ClearSingleClickMarker();
        }

        /// <summary>
        /// With a drag mark, returns a one-pixel-wide column at the mark's time, converted to box
        /// coordinates by subtracting Canvas.XLocation; without one, returns the full Bounds.
        /// </summary>
        public Rectangle DragMarkBounds
        {
            get
            {
                Rectangle bounds = Bounds;
                if (this._dragMark != null)
                {
                    bounds.X = (int)(_sheetView.TimeAxis.DateToPixel(this._dragMark.Value) - Canvas.XLocation);
                    bounds.Width = 1;
                }
                return bounds;
            }
        }

        /// <summary>
        /// Widens the column by 7 px on each side, covering the triangles' 4 px half-width for
        /// repaint.
        /// </summary>
        public Rectangle DragMarkPixelBounds
        {
            get
            {
                Rectangle bounds = DragMarkBounds;
                if (this._dragMark != null)
                {
                    bounds.Inflate(7, 0);
                }
                return bounds;
            }
        }

        /// <summary>
        /// Sets a vertical bell gradient from faint light gray to transparent, with a focus scale
        /// of 0.8, as the hover fill.
        /// </summary>
        private void SetupBrushes()
        {
            Fill = new LinearGradientFill(Color.FromArgb(20, Color.LightGray),
                                            Color.Transparent, 90, false)
            {
                GradientType = GradientType.TwoColorBell,
                FocusScale = 80 / 100f
            };
            RenderEdge = true;
            RenderFill = true;
        }

        private bool MouseInside
        {
            get { return _mouseInside; }
            set { }
        }

        /// <summary>
        /// Redraws only when a preview had been shown and single-click scoring is on; without a
        /// redraw, the old preview would stay on screen.
        /// </summary>
        internal void ClearSingleClickMarker()
        {
            if (_lastMousePos != -1)
            {
                _lastMousePos = -1;
                if (_sheetView != null && _sheetView.SignalSheet != null && _sheetView.SignalSheet.SingleClickScoring)
                {
                    Redraw();
                }
            }
        }
        /// <summary>
        /// Builds the preview marker centered on the time at the last mouse x. Its length is the
        /// type's default duration, unless the view overrides it. With a 30 s duration and center
        /// time t, the marker spans t−15 s to t+15 s. It is null when there is no mouse position,
        /// the view is not a SignalView, scoring is off or no default type is set.
        /// </summary>
        internal Marker SingleClickMarker
        {
            get
            {
                if (_lastMousePos != -1)
                {
                    var view = _sheetView as SignalView;
                    if (view != null && view.SignalSheet.SingleClickScoring && view.DefaultMarkerType != null)
                    {
                        DateTime center = _sheetView.TimeAxis.Low + _sheetView.TimeAxis.PixelToTimeSpan(_lastMousePos);
                        TimeSpan duration = view.MarkerTypes.Types[view.DefaultMarkerType].Properties.DefaultDuration;
                        if (view.DefaultMarkerTypeLength.HasValue)
                        {
                            duration = view.DefaultMarkerTypeLength.Value;
                        }
                        TimeSpan halfDuration = TimeSpan.FromSeconds(duration.TotalSeconds / 2);
                        return new Marker(new Period(center - halfDuration, center + halfDuration), view.DefaultMarkerType, view.Signal.Info.Type, null);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Sets the view's default marker type. The length override is only replaced when it is
        /// positive, so a zero or negative length keeps the previous value.
        /// </summary>
        public void UpdateDefaultKey(MarkerType type, TimeSpan length)
        {
            var view = _sheetView as SignalView;
            if (view == null)
            {
                return;
            }
            view.DefaultMarkerType = type;
            if (length.TotalSeconds > 0)
            {
                view.DefaultMarkerTypeLength = length;
            }
        }

        /// <summary>
        /// When set, the next single-click scoring is skipped once and the flag is reset.
        /// </summary>
        public bool CancelNextSingleClickEvent { get; set; }
    }
}
