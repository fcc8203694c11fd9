/*
 * Base class for drawable, mouse-aware elements arranged under an IComposite parent. Bounds is
 * abstract, and Size, Location, Width and Height all read and write through it, so each subclass
 * decides how the rectangle is stored. The canvas is found through the parent chain, and Redraw
 * asks it to refresh this view unless notification is suspended or there is no canvas. By default,
 * releasing the right button shows a context menu, and bounds changes are reported to the parent
 * before the OnBoundsChanged handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Drawing {
    public abstract class View : IView, IDisposable, IStyleParent {
        public abstract Rectangle Bounds { get; set; }

        /// <summary>
        /// A public delegate field rather than an event, so subclasses can invoke it directly, as
        /// derived views do after moving.
        /// </summary>
        public EventHandler OnBoundsChanged;

        private IComposite _parent;
        /// <summary>
        /// New views start visible; the other flags start false.
        /// </summary>
        protected View() {
            _visible = true;
        }

        /// <summary>
        /// Copies only the render, visibility, auto-size and measure flags; the parent, the
        /// suspension flag and the OnBoundsChanged handlers are not copied.
        /// </summary>
        protected View(View other) {
            _renderEdge = other._renderEdge;
            _renderFill = other._renderFill;
            _visible = other._visible;
            _autoSize = other._autoSize;
            _measureValid = other._measureValid;
        }

        private bool _renderEdge, _renderFill;
        private bool _visible;
        private bool _autoSize;
        private bool _measureValid;
        private bool _suspendNotifycation;

        public virtual void Draw(DrawEventArgs args) {}

        public virtual void Dispose() {
            // Detaches from the parent composite, if there is one, on disposal.
            if(_parent != null)
                _parent.RemoveView(this);
        }

        public virtual void PopulateContextMenu(ContextMenuStrip menu, Point location) {}

        public virtual Canvas Canvas {
            get {
                // A view without a parent has no canvas, which makes Redraw and MouseLeave do
                // nothing.
                if(Parent != null)
                    return Parent.Canvas;
                return null;
            }
        }

        internal void SetParent(IComposite parent) {
            // Redraw runs while the old parent is still set, so the area on the old canvas is
            // refreshed before the view moves.
            Redraw();
            _parent = parent;
            ParentSet();
        }

        protected virtual void ParentSet() {}

        public IComposite Parent {
            get { return _parent; }
        }

        protected virtual bool ShowContextMenuOnLeftClick {
            get { return false; }
        }

        public virtual bool ContainsLocation(Point location) {
            if(Bounds.Contains(location))
                return true;
            return false;
        }

        public virtual bool HitTest(Point location) {
            // Point hits use PixelBounds, which subclasses may widen beyond Bounds.
            if(PixelBounds.Contains(location))
                return true;
            return false;
        }

        public virtual bool HitTest(Rectangle bounds) {
            // The whole rectangle must lie inside PixelBounds; a partial overlap is not a hit.
            if(PixelBounds.Contains(bounds))
                return true;
            return false;
        }

        public virtual bool KeyDown(KeyEventArgs args) {
            return false;
        }

        public virtual void MouseMove(Point location, MouseButtons whichButton) {}

        public virtual void ButtonDown(Point location, MouseButtons whichButton, int clickCount) {}

        public virtual void ButtonUp(Point location, MouseButtons whichButton) {
            if(Visible) {
                // Shown for the right button, or for any button when a subclass sets
                // ShowContextMenuOnLeftClick; invisible views show nothing.
                if(whichButton == MouseButtons.Right || ShowContextMenuOnLeftClick) {
                    ContextMenuStrip menu = new ContextMenuStrip();
                    PopulateContextMenu(menu, location);
                    if(Canvas.Container!=null) {
                        Canvas.Container.Cursor = Cursors.Arrow;
                        // The menu opens 2 px right of and below the pointer, with Y converted by
                        // subtracting the canvas YLocation.
                        menu.Show(Canvas.Container, new Point(location.X + 2, location.Y - Canvas.YLocation + 2));
                    }
                }
            }
        }

        public virtual MouseTask CreateMouseTask(Point location, MouseButtons whichButton) {
            return null;
        }

        public virtual View MouseEnter(Point location) {
            // Returns the view that should take the mouse; subclasses may return a different view.
            return this;
        }

        public virtual void MouseLeave() {
            if(Canvas != null)
                Canvas.Cursor = Cursors.Default;
        }

        public Size Size {
            get { return Bounds.Size; }
            // Each of these setters builds a full rectangle and assigns Bounds once, so the
            // subclass setter sees a single change.
            set { Bounds = new Rectangle(Location, value); }
        }

        public Point Location {
            get { return Bounds.Location; }
            set { Bounds = new Rectangle(value, Size); }
        }

        public int Width {
            get { return Bounds.Width; }
            set {
                Rectangle rect = Bounds;
                rect.Width = value;
                Bounds = rect;
            }
        }

        public int Height {
            get { return Bounds.Height; }
            set {
                Rectangle rect = Bounds;
                rect.Height = value;
                Bounds = rect;
            }
        }

        public virtual int MinSize { get { return 0; } }

        public virtual Rectangle PixelBounds {
            get { return CoordMath.RectangleToClipBounds(Bounds); }
        }

        protected virtual void BoundsChanged(View view, Rectangle area, Rectangle eraseArea) {
            // The parent hears of the change before the OnBoundsChanged handlers run.
            if(Parent != null)
                Parent.ChildBoundsChanged(view, area, eraseArea);

            if(OnBoundsChanged != null)
                OnBoundsChanged(this,EventArgs.Empty);
        }

        public virtual void Redraw() {
            // While notification is suspended, refresh requests are dropped, not queued.
            if (!_suspendNotifycation) {
                if (Canvas != null)
                    Canvas.RefreshChild(this);
            }
        }

        /// <summary>
        /// A change in any style attached to this view triggers a redraw.
        /// </summary>
        void IStyleParent.Changed(BaseStyle child, StyleChange type) {
            Redraw();
        }

        public virtual bool Visible {
            get { return _visible; }
            set { _visible = value; }
        }

        public bool RenderFill { 
            get { return _renderFill; } 
            set { 
                // Redraws only when the value actually changes.
                if(_renderFill != value) {
                    _renderFill = value;
                    Redraw();
                }
            }
        }

        public bool RenderEdge { 
            get { return _renderEdge; } 
            set { 
                if(_renderEdge != value) {
                    _renderEdge = value;
                    Redraw();
                }
            }
        }

        public bool AutoSize {
            get {
                return _autoSize;
            }
            set {
                if(value != _autoSize) {
                    _autoSize = value;
                    // Switching on marks the measurement invalid and redraws; switching off
                    // changes nothing else.
                    if(_autoSize) {
                        MeasureValid = false;
                        Redraw();
                    }
                }
            }
        }

        public bool MeasureValid {
            get {
                return _measureValid;
            }
            set {
                _measureValid = value;
            }
        }

        public virtual bool SuspendNotifycation { 
            get { return _suspendNotifycation; }
            set { _suspendNotifycation = value; }
        }
    }
}
