/*
 * Provides a base view for one row of a signal sheet. It holds a time axis, a rectangle in canvas
 * coordinates, a label and a group membership, and it draws an optional fill and border. Layout
 * changes go through Bounds, which passes height changes to HeightChanged and
 * InvalidatePixelBounds before raising BoundsChanged. SetPositionHeight is the user-driven entry
 * point: it records a resize or move action, applies the new bounds and then notifies the canvas's
 * signal layer. Subclasses supply value-axis drawing, marker and signal data, and the abstract
 * layout flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Drawing;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Actions;
using BraneRix.SignalSheets.Model;
using Padding = System.Windows.Forms.Padding;

namespace BraneRix.SignalSheets.Core
{
    public abstract class TimeView : Visual, ISheetView
    {
        private readonly ITimeAxis _timeAxis;
        private Rectangle _bounds;
        private string _label;
        private ISheetViewGroup _sheetViewGroup;
        private Guid _id = Guid.NewGuid();

        protected TimeView(ITimeAxis axis)
        {
            _timeAxis = axis;
            // Every view starts with a height of 20 and zero position and width. The field is set
            // directly, so none of the Bounds setter's notifications fire here.
            _bounds.Height = 20;
        }

        public override void Draw(DrawEventArgs args)
        {
            var screenBounds = Bounds;

            if (RenderFill)
            {
                using (var fillBrush = Fill.ToBrush(screenBounds, Opacity))
                    args.Canvas.FillRectangle(fillBrush, screenBounds.X, screenBounds.Y, screenBounds.Width, screenBounds.Height);
            }

            // The edge is drawn after the fill so the border stays on top of it. A null Stroke
            // falls back to a default-constructed Stroke.
            if (RenderEdge)
            {
                using (var borderPen = (Stroke ?? new Stroke()).ToPen(screenBounds, Opacity))
                {
                    args.Canvas.DrawRectangle(borderPen,screenBounds.X, screenBounds.Y, screenBounds.Width, screenBounds.Height);
                }
            }
        }

        public virtual string ToolTip => string.Empty;

        public event EventHandler SignalGroupChanged;

        public event EventHandler<SettingsTabRequestedEventArgs> SettingsTabRequested;

        public virtual void OnSettingsTabRequested(object sender, SettingsTabRequestedEventArgs e) => SettingsTabRequested?.Invoke(sender, e);

        #region ISheetView Members

        /// <summary>
        /// This is a hard cast, so a canvas that is not a SignalCanvas throws, and a null Canvas
        /// yields null. IsBordered uses a soft cast instead and returns false in both cases.
        /// </summary>
        public SignalCanvas StudyCanvas => (SignalCanvas)Canvas;

        public ISignalSheet SignalSheet => StudyCanvas?.Document;

        public bool IsBordered
        {
            get
            {
                var sheet = Canvas as SignalCanvas;
                return sheet != null && sheet.Document.IsBordered;
            }
        }
        
        public ITimeAxis TimeAxis => _timeAxis;
        
        public override Rectangle Bounds
        {
            get { return _bounds; }
            set
            {
                var oldBounds = Bounds;
                // Assigning an equal rectangle does nothing.
                if (oldBounds != value)
                {
                    // This is captured before _bounds changes because PixelBounds is derived from
                    // Bounds, and the old value is handed to BoundsChanged.
                    var oldPixelBounds = PixelBounds;
                    _bounds = value;
                    // With a width of zero or less, the rectangle is stored without any
                    // notification, so a view that has not been laid out stays quiet.
                    if (_bounds.Width > 0)
                    {
                        var heightChanged = oldBounds.Height != value.Height;
                        if (heightChanged)
                        {
                            HeightChanged(oldBounds.Height, _bounds.Height);
                            InvalidatePixelBounds();
                        }
                        BoundsChanged(this, PixelBounds, oldPixelBounds);
                    }
                }
            }
        }

        protected void SetBounds(Rectangle bounds)
        {
            _bounds = bounds;
        }

        public virtual void InvalidatePixelBounds()
        {
        }

        public virtual string Label
        {
            get { return _label; }
            set
            {
                // Null or empty labels are ignored, and the previous label is kept.
                if (string.IsNullOrEmpty(value))
                    return;

                if (_label != value)
                {
                    _label = value;
                    // A real change asks the canvas to refresh its value axis.
                    if (Canvas != null)
                        ((SignalCanvas)Canvas).NotifyValueAxisChanged();
                }
            }
        }

        public virtual string DisplayLabel => Label;

        public virtual IEventGroup MarkerGroup => null;
        
        public virtual MarkerKey MarkerKey
        {
            get
            {
                return null;
            }
            set
            {
                
            }
        }

        public virtual ISignal Signal
        {
            get { return null; }
        }

        protected virtual void HeightChanged(float oldHeight, float newHeight)
        {
        }
        #endregion

        #region IRenderable Members

        public override Rectangle PixelBounds
        {
            get
            {
                // The rectangle is grown by one pixel on each side before clipping. For example,
                // (10, 20, 100, 30) becomes (9, 19, 102, 32).
                var r = Bounds;
                r.Inflate(1, 1);
                return CoordMath.RectangleToClipBounds(r);
            }
        }
        #endregion

        public virtual int DrawValueAxis(Graphics canvas, Rectangle axisBounds, double opacity, Color backColor, bool uiRendering)
        {
            return 0;
        }

        public override MouseTask CreateMouseTask(Point location, MouseButtons whichButton)
        {
            return null;
        }

        int ISheetView.YPosition => Bounds.Y;

        int ISheetView.Height => Bounds.Height;

        public virtual ISheetViewGroup SignalGroup
        {
            get
            {
                return _sheetViewGroup;
            }
            set
            {
                // The event fires only when a different group instance is assigned.
                if (!ReferenceEquals(_sheetViewGroup, value))
                {
                    _sheetViewGroup = value;
                    SignalGroupChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsDragging { get; set; }

        public void SetPositionHeight(int yPosition, int height)
        {
            var studyCanvas = StudyCanvas;
            if (studyCanvas == null)
                return;

            // newBounds starts as a copy of the current rectangle. As a result, the resize action
            // below receives the height and Y from before the change.
            var newBounds = Bounds;
            var oldBounds = Bounds;
            var heightDelta = height - oldBounds.Height;
            // The value is positive when the view moves up: an old Y of 100 and a new Y of 80 give
            // 20, which is passed to OnUserChangedPosition.
            var posDelta = oldBounds.Y - yPosition;

            var layer = studyCanvas.SignalLayer;
            // A height change takes precedence. It may also move Y, but only OnUserChangedHeight
            // is called. A pure move goes through the else branch, and identical height and
            // position do nothing.
            if (heightDelta != 0)
            {
                // An action is recorded only for a view that has a parent in a visible sheet, and
                // it is added before Bounds changes.
                if (Parent != null && SignalSheet.IsVisible)
                {
                    var resizeAction = new ResizeSignalAction(this, newBounds.Height, newBounds.Y);
                    StudyCanvas.Document.Workspace.ActionManager.Add(resizeAction);
                }

                newBounds.Height = height;
                if (posDelta != 0)
                    newBounds.Y = yPosition;

                Bounds = newBounds;
                layer?.OnUserChangedHeight(this, newBounds, oldBounds);
            }
            else if (posDelta != 0)
            {
                if (Parent != null && StudyCanvas.Document.IsVisible)
                {
                    var moveAction = new MoveSignalAction(this, newBounds.Y, yPosition);
                    StudyCanvas.Document.Workspace.ActionManager.Add(moveAction);
                }

                newBounds.Y = yPosition;
                Bounds = newBounds;
                layer?.OnUserChangedPosition(this, posDelta);
            }
        }

        public virtual ISheetViewModel GetModel()
        {
            return new CustomView(this);
        }

        /// <summary>
        /// The minimum is 20 plus the vertical padding. For example, a top of 4 and a bottom of 4
        /// give 28.
        /// </summary>
        public override int MinSize => 20 + ContentPadding.Top + ContentPadding.Bottom;

        public Guid ID { get => _id; set { _id = value; } }

        public abstract bool IsGroupable { get; }
        public abstract bool DrawTimeAxis { get; set; }
        public abstract bool DrawAxisGrid { get; set; }
        public abstract bool DrawAxisGridBordered { get; set; }
        public abstract bool DrawBorder { get; set; }

        public Padding ContentPadding { get; set; }

        public IActionManager ActionManager => StudyCanvas.Document.Workspace.ActionManager;

        public virtual void PrepareToBeGrouped()
        {
        }

        public override string ToString()
        {
            return DisplayLabel;
        }
    }
}
