using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets.Drawing
{
    /// <summary>
    /// The Canvas object implements IComposite.
    /// It is parent of all other Visual objects in the layers. 
    /// </summary>
    public abstract class Canvas : ICanvas, IComposite, IDisposable
    {
        #region Private variables

        /// <summary>
        /// Every handler is attached through the Display setter, so replacing the display moves all
        /// event wiring with it.
        /// </summary>
        private Display _display = null;			// The display that will draw the Canvas
        private Control _container;					// The container that holds the Canvas
        private View _mouseOverView = null;			// The view the mouse is over
        private Rectangle _bounds;					// The bounding rectangle of the canvas
        private Layers _layers;						// The layers for this canvas
        /// <summary>
        /// Zero means no stacked height has been set, and LayersBounds then falls back to Bounds.
        /// </summary>
        private int _layersHeight;					//Total height of all the canvases in all the layers stacked together
        /// <summary>
        /// YLocation clamps this at zero, so it is never negative.
        /// </summary>
        private int _scrollOffsetY;					// The verticle scroll offset of this canvas
        /// <summary>
        /// SetXLocation clamps this at zero and raises no event. The XLocation setter stores the
        /// value as given and raises ScrollOffsetChanged.
        /// </summary>
        private long _scrollOffsetX;
        #endregion

        #region Events and Delegates

        /// <summary>
        /// The scroll change is carried on one axis only: X for horizontal, Y for vertical, and the
        /// other component is zero.
        /// </summary>
        public event EventHandler<ScrollOffsetArgs> ScrollOffsetChanged;    // Notifies coordinating object of change to scroll position
        public event EventHandler CanvasBoundsChanged;   // Notifies coordinating object of change to bounds
        public event EventHandler SetFocus;

        #endregion

        #region Constructors
        /// <summary>
        /// Equals 2^30 = 1,073,741,824. The product is computed in int arithmetic, which it fits,
        /// and then converted to double.
        /// </summary>
        public static readonly double ScrollResolution = 1024 * 1024 * 1024;
        public Canvas()
        {
            // The layers exist before any container is attached, so ContainerSet can rely on them.
            _layers = new Layers(this);
            // This goes through the virtual YLocation setter, so an override runs here before any
            // derived constructor body.
            YLocation = 0;
        }

        public Canvas(Control container)
            : this()
        {
            // Setting Container calls the virtual ContainerSet, which runs before the derived
            // constructor body.
            Container = container;
        }
        #endregion

        /// <summary>
        /// Clears the current canvas prior to disposing. This will force redraw of
        /// the background and remove all of the child layers + objects.
        /// </summary>
        public void Clear()
        {
            // Force the background to be redrawn when this canvas disappears
            _layers[0].Dispose();
            // This assumes at least two layers; indexing fails with fewer.
            _layers[1].Dispose();

            DisposeChildren();
        }
        /// <summary>
        /// Disposes of this canvas, and the associated Display
        /// </summary>
        public void Dispose()
        {
            // Requires an attached display. Setting Display to null afterwards detaches every
            // handler from the disposed display.
            Display.Dispose();
            Display = null;
        }

        /// <summary>
        /// The color of this canvas' background
        /// </summary>
        public virtual Color BackColor
        {
            get
            {
                return Color.White;
            }
        }

        /// <summary>
        /// Disposes of the underlying layer canvases objects
        /// </summary>
        private void DisposeChildren()
        {
            // Every entry in Layers must be a Layer; the cast throws otherwise.
            foreach (View view in _layers)
            {
                ((Layer)view).Dispose();
            }
        }

        /// <summary>
        /// The layers for this canvas object
        /// </summary>
        public Layers Layers
        {
            get
            {
                return _layers;
            }
        }

        /// <summary>
        /// Sets the focus to this control, so that it will watch for user interaction
        /// </summary>
        public virtual void Focus()
        {
            if (SetFocus != null)
            {
                SetFocus(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The control on which the canvas lives
        /// </summary>
        public Control Container
        {
            get
            {
                return _container;
            }
            set
            {
                // Assigning the same control again does not rerun ContainerSet.
                if (_container != value)
                {
                    _container = value;
                    ContainerSet();
                }
            }
        }

        /// <summary>
        /// Forces display and drawing of any redraw-needed records in this canvas
        /// </summary>
        public void ForceScreenUpdate()
        {
            // Requires an attached display.
            _display.Update();
        }

        /// <summary>
        /// The display for this canvas
        /// </summary>
        public Display Display
        {
            get
            {
                return _display;
            }
            // Handlers are removed from the old display before the new one is hooked, so the
            // canvas never listens to two displays. Reassigning the same display unhooks and
            // rehooks it, so handlers are not doubled.
            set
            {
                // Detach the current display
                if (_display != null)
                {
                    _display.Paint -= PaintInDisplay;
                    _display.MouseMove -= MouseMoveInDisplay;
                    _display.MouseLeave -= MouseLeaveInDisplay;
                    _display.ButtonDown -= ButtonDownInDisplay;
                    _display.ButtonUp -= ButtonUpInDisplay;
                    _display.KeyDown -= KeyDownInDisplay;
                    _display.KeyPress -= KeyPressInDisplay;
                }

                // Assign the value
                _display = value;

                // Assign the events to be handled
                if (_display != null)
                {
                    _display.Paint += PaintInDisplay;
                    _display.MouseMove += MouseMoveInDisplay;
                    _display.MouseLeave += MouseLeaveInDisplay;
                    _display.ButtonDown += ButtonDownInDisplay;
                    _display.ButtonUp += ButtonUpInDisplay;
                    _display.KeyDown += KeyDownInDisplay;
                    _display.KeyPress += KeyPressInDisplay;
                }
            }
        }

        /// <summary>
        /// Called by display when the mouse leaves its display area
        /// </summary>
        private void MouseLeaveInDisplay(object sender, EventArgs e)
        {
            MouseLeave();
        }

        public virtual void MouseLeave()
        {
            // Clearing MouseOverView sends MouseLeave to the view last under the cursor.
            MouseOverView = null;
        }

        /// <summary>
        /// The mouse cursor for the display area of this canvas object
        /// </summary>
        public Cursor Cursor
        {
            get
            {
                // Cursor get and set both require an attached display.
                return _display.Cursor;
            }
            set
            {
                _display.Cursor = value;
            }
        }

        /// <summary>
        /// Called when the container is established, in order to build the underlying
        /// display.
        /// </summary>
        protected virtual void ContainerSet()
        {
        }

        /// <summary>
        /// Called to request painting of the display
        /// </summary>
        private void PaintInDisplay(DrawEventArgs args)
        {
            Draw(args);
        }

        protected virtual void ShowProperties()
        {
        }//End ShowProperties()

        protected virtual void ShowCanvasContextMenu(Point locationt)
        {
        }//End ShowCanvasContextMenu

        public void Redraw()
        {
            if (Display != null)
            {
                Rectangle invalidRect = Rectangle.Truncate(Bounds);   // Invalidate the bounds of the trend view
                // Shifts the area down by the vertical scroll offset. Bounds at Y 0 with YLocation
                // 200 invalidates from Y 200.
                invalidRect.Y += YLocation;  // Adjust by the top of the scroll window
                Display.InvalidateArea(invalidRect);
            }
        }

        #region Virtual Methods
        /// <summary>
        /// Called when a key is typed to the display. Redirects to a put caret, which
        /// is the current view that is receiving input
        /// </summary>
        protected virtual void KeyDownInDisplay(object sender, KeyEventArgs e)
        {
        }

        protected virtual void KeyPressInDisplay(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Every concrete canvas must handle button-down itself.
        /// </summary>
        protected abstract void ButtonDownInDisplay(Point location, MouseButtons whichButton, int clickCount);

        /// <summary>
        /// Called to handle the mouse button up event on this canvas display. Redirects to the
        /// current composite.
        /// </summary>
        protected virtual void ButtonUpInDisplay(Point location, MouseButtons whichButton, int clickCount)
        {
            // The move is replayed first, so MouseOverView matches the release point before the
            // release is dispatched.
            MouseMoveInDisplay(location, whichButton);
            // An active mouse task gets the first claim. When it returns true, the release is
            // consumed and no view sees it.
            if (Display.CurrentMouseTask == null || !Display.CurrentMouseTask.ButtonUp(location, whichButton))
            {
                View onTopView = FindEnclosingView(location);
                if (onTopView != null)
                {
                    onTopView.ButtonUp(location, whichButton);
                }
                else
                {
                    // A right-button release over empty canvas opens the canvas context menu.
                    // Other buttons released there are ignored.
                    if (whichButton == MouseButtons.Right)
                    {
                        ShowCanvasContextMenu(location);
                    }

                }
            }
        }

        /// <summary>
        /// Called to handle the mouse move event in the display. Redirects the event
        /// to the view that the mouse is over.
        /// </summary>
        protected virtual void MouseMoveInDisplay(Point location, MouseButtons whichButton)
        {
            View v = FindEnclosingView(location);
            if (v != null)
            {
                if (v != _mouseOverView)
                {
                    // MouseEnter can return a view other than v, and that view becomes the one
                    // that receives moves.
                    MouseOverView = v.MouseEnter(location);
                }
                // The move goes to the view chosen by MouseEnter, not necessarily to v.
                _mouseOverView.MouseMove(location, whichButton);
            }
            else
            {
                MouseOverView = null;
            }
        }

        public View MouseOverView
        {
            get
            {
                return _mouseOverView;
            }
            set
            {
                // MouseLeave is sent only on a real change, to the previous view, before the new
                // one is stored. The new view gets no enter call here; callers do that through
                // MouseEnter.
                if (_mouseOverView != value)
                {
                    if (_mouseOverView != null)
                    {
                        _mouseOverView.MouseLeave();
                    }
                    _mouseOverView = value;
                }
            }
        }

        /// <summary>
        /// The draw method is overridden, paint in all of the visible views
        /// </summary>
        public virtual void Draw(DrawEventArgs drawArgs)
        {
            // Layers draw in collection order, so later layers paint over earlier ones.
            // FindEnclosingView walks in reverse to match this order.
            foreach (View layer in _layers)
            {
                ((Layer)layer).Draw(drawArgs);
            }
        }

        /// <summary>
        /// Called to return the child view that contains the specified point. This
        /// is called recursively all the way down to the visual, and is used to
        /// find the object at the current location.
        /// </summary>
        public virtual View FindEnclosingView(Point location)
        {
            // Need to traverse the object collection backwards, so that objects
            // that were drawn later (the ones on the top) get selected first.
            // Layer structure is [bkgnd][mainCanvas]

            for (int i = _layers.Count - 1; i >= 0; --i)
            {
                View v = _layers[i].FindEnclosingView(location);
                if (v != null)
                {
                    return v;
                }
            }
            return null;
        }
        

        /// <summary>
        /// Returning null means no mouse task is started.
        /// </summary>
        public virtual MouseTask CreateMouseTask(Point location)
        {
            return null;
        }

        /// <summary>
        /// The pixel bounds for this canvas
        /// </summary>
        /// 
        public virtual Rectangle Bounds
        {
            get
            {
                return _bounds;
            }
            set
            {
                // Equal bounds are ignored. A move without a size change updates the field but
                // does not notify the layers.
                if (_bounds != value)
                {
                    Rectangle oldSize = _bounds;

                    _bounds = value;

                    // Let all the layers know the sizes changed
                    if (oldSize.Size != _bounds.Size)
                    {
                        // The delta is old minus new. Growing from 100x50 to 120x50 passes (-20,
                        // 0).
                        Size deltaSize = new Size(oldSize.Width - _bounds.Width, oldSize.Height - _bounds.Height);
                        foreach (View view in Layers)
                        {
                            ((Layer)view).CanvasSizeChanged(deltaSize);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The size of this canvas
        /// </summary>
        public Size Size
        {
            get
            {
                return _bounds.Size;
            }
            set
            {
                Rectangle newBounds = Bounds;
                newBounds.Size = value;
                Bounds = newBounds;
                // Runs on every Size set, even when the size is unchanged, and runs only through
                // Size, never through Bounds.
                OnCanvasSizeChanged();
            }
        }

        /// <summary>
        /// Called when the Canvas size has been changed
        /// </summary>
        protected virtual void OnCanvasSizeChanged()
        {
        }

        /// <summary>
        /// Called to draw the display area of a child view
        /// </summary>
        public void RefreshChild(View child)
        {
            if (_display != null)
            {
                // PixelBounds are passed as they are. Nothing is invalidated while no display is
                // attached.
                _display.InvalidateArea(child.PixelBounds);
            }
        }

        /// <summary>
        /// Called to invalidate and draw the display area of some specified
        /// bounds. This is used by trend view to overlap the normal invalidation
        /// of a view that it already knows is overlapped.
        /// </summary>
        /// <param name="bounds"></param>
        public void RefreshChildBounds(Rectangle bounds)
        {
            // Unlike RefreshChild, this requires an attached display.
            _display.InvalidateArea(bounds);
        }

        /// <summary>
        /// Called to update the pixel bounds of this canvas
        /// </summary>
        public virtual void UpdatePixelBounds()
        {
        }

        /// <summary>
        /// Called when a child object has its bounds changed. Lets the display know that
        /// its bounds have been changed, and would like to be redrawn in the area of both
        /// the erase bounds and the child's area. eraseBounds is the previous area of the
        /// view bounds.
        /// </summary>
        public virtual void ChildBoundsChanged(View view, Rectangle viewArea, Rectangle eraseBounds)
        {
            if (_display != null)
            {
                // Both the new area and the previous area are invalidated, so the old image is
                // erased.
                _display.InvalidateArea(viewArea, eraseBounds);
            }
        }

        /// <summary>
        /// Indicates the Y location of the section of the canvas that is being displayed. This is used for drawing when only a portion of the canvas
        /// is show.
        /// </summary>
        public virtual int YLocation
        {
            get
            {
                return _scrollOffsetY;
            }
            set
            {
                // Redraw in the old area
                if (_display != null)
                {
                    // Pending invalidations are painted before the offset changes, so they draw at
                    // the old scroll position.
                    if (_display.IsDirty)
                    {
                        _display.Update();
                    }
                }
                // Save the graphic offset
                int delta = Math.Max(0, value) - _scrollOffsetY;
                // A negative request stores zero.
                _scrollOffsetY = Math.Max(0, value);
                // Raised on every set, including when the value is unchanged.
                if (ScrollOffsetChanged != null)
                {
                    ScrollOffsetChanged(this, new ScrollOffsetArgs(0, delta));
                }
            }
        }

        public void SetXLocation(long xLocation)
        {
            // Stores the value without flushing the display or raising ScrollOffsetChanged.
            _scrollOffsetX = Math.Max(0, xLocation);
        }
    
        public virtual long XLocation
        {
            get
            {
                return _scrollOffsetX;
            }
            set
            {
                // An unchanged value does nothing. A changed value requires an attached display.
                if (_scrollOffsetX != value)
                {
                    // Redraw in the old area
                    if (_display.IsDirty)
                    {
                        _display.Update();
                    }
                    long delta = value - _scrollOffsetX;

                    // Save the graphic offset
                    _scrollOffsetX = value;
                    if (ScrollOffsetChanged != null)
                    {
                        ScrollOffsetChanged(this, new ScrollOffsetArgs(delta, 0));
                    }
                }
            }
        }

        /// <summary>
        /// Specifies the Y position that will be the starting position for all vies that extend beyond
        /// layers 0-1.
        /// </summary>
        public virtual int ViewStartPosY
        {
            get
            {
                // The sum of two overridable values, both of which default to zero.
                return LayersStartPos + LayersViewPadding;
            }
        }

        public virtual int LayersStartPos
        {
            get
            {
                return 0;
            }
        }

        public virtual int LayersViewPadding
        {
            get
            {
                return 0;
            }
        }

        public int LayersHeight
        {
            get
            {
                return _layersHeight;
            }
            set
            {
                // CanvasBoundsChanged fires only on a real change.
                if (_layersHeight != value)
                {
                    _layersHeight = value;

                    if (CanvasBoundsChanged != null)
                    {
                        CanvasBoundsChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public Rectangle LayersBounds
        {
            get
            {
                Rectangle layersBounds = Bounds;

                // The layers height only ever extends Bounds downward and never shrinks it. Bounds
                // height 300 with LayersHeight 800 gives height 800 at the same X, Y and width.
                if (_layersHeight != 0)
                {
                    if (layersBounds.Height < _layersHeight)
                    {
                        layersBounds.Height = _layersHeight;
                    }
                }
                return layersBounds;
            }
        }

        #region IComposite Member

        Canvas IComposite.Canvas
        {
            get { return this; }
        }

        IEnumerable<View> IComposite.Children
        {
            get { return _layers; }
        }

        void IComposite.RemoveView(View view)
        {
            // Not implemented for this type of composite
        }
        #endregion

        #endregion
    }
}
